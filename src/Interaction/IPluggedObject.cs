/*
 * Contract for objects that can be plugged in and unplugged, exposing their current state.
 */
namespace ZENNOVEX.Interaction
{
  public interface IPluggedObject
  {
    bool Plugged { get; set; }
    void Plug();
    void Unplug();
  }
}
