/*
 * Axis bit flags; combined members OR single bits, e.g. XZ is 0b0101.
 */
namespace RenveDex
{
  public enum CoordinateAxes : byte
  {
    X = 0b0001,
    Y = 0b0010,
    Z = 0b0100,
    XY = X | Y,
    XZ = X | Z,
    YZ = Y | Z,
    XYZ = X | Y | Z
  }
}
