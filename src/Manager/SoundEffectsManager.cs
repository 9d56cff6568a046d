using UnityEngine;

using ZENNOVEX.Tools;
using ZENNOVEX.Misc;

namespace ZENNOVEX.Manager
{
    /// <summary>
    /// Plays each sound effect once on the effects source; the screams loop on their own source.
    /// </summary>
    public class SoundEffectsManager : Singleton<SoundEffectsManager>
    {
        [SerializeField] private AudioSource effectsSource = null;
        [SerializeField] private AudioSource screamsSource = null;

        [Header("CLIPS")]
        [SerializeField] private AudioClip bulletPaperShotClip = null;
        [SerializeField] private AudioClip coffeeShedClip = null;
        [SerializeField] private AudioClip computerScreenEnterClip = null;
        [SerializeField] private AudioClip computerScreenExitClip = null;
        [SerializeField] private AudioClip dogPictureBreakClip = null;
        [SerializeField] private AudioClip dogPictureHitClip = null;
        [SerializeField] private AudioClip draggedObjectFailReleaseClip = null;
        [SerializeField] private AudioClip drawerFallClip = null;
        [SerializeField] private AudioClip drawerOpenClip = null;
        [SerializeField] private AudioClip electricalOutletPluggedClip = null;
        [SerializeField] private AudioClip electricalOutletUnpluggedClip = null;
        [SerializeField] private AudioClip flyingPaperShotClip = null;
        [SerializeField] private AudioClip georgeHitPrinter1Clip = null;
        [SerializeField] private AudioClip georgeHitPrinter2Clip = null;
        [SerializeField] private AudioClip georgeRemovePaperClip = null;
        [SerializeField] private AudioClip georgeTapPrinterClip = null;
        [SerializeField] private AudioClip interactableObjectHoveredClip = null;
        [SerializeField] private AudioClip lampOnOffClip = null;
        [SerializeField] private AudioClip objectDraggedClip = null;
        [SerializeField] private AudioClip outroPopupClip = null;
        [SerializeField] private AudioClip paperPlaneShotClip = null;
        [SerializeField] private AudioClip phoneCallBeganClip = null;
        [SerializeField] private AudioClip phoneDialOpenClip = null;
        [SerializeField] private AudioClip phoneDigitComposedClip = null;
        [SerializeField] private AudioClip phoneHungUpClip = null;
        [SerializeField] private AudioClip phoneLastDigitDeletedClip = null;
        [SerializeField] private AudioClip phoneNumberErasedClip = null;
        [SerializeField] private AudioClip phoneNumberUnknownClip = null;
        [SerializeField] private AudioClip printerCrashClip = null;
        [SerializeField] private AudioClip printerReloadClip = null;
        [SerializeField] private AudioClip rocketImpactClip = null;
        [SerializeField] private AudioClip trashcanSearchedClip = null;
        [SerializeField] private AudioClip usbKeyPluggedClip = null;
        [SerializeField] private AudioClip victoryClip = null;
        [SerializeField] private AudioClip zoomedPictureClip = null;

        public AudioSource ScreamsSource { get { return screamsSource; } }

        #region Static Methods

        public static void PlayAnySound(AudioClip clip, float volume)
        {
            Instance.effectsSource.PlayOneShot(clip, volume);
        }

        /// <summary>
        /// The rocket impacts go with the screams.
        /// </summary>
        public static void PlayScreamsSource()
        {
            Instance.screamsSource.Play();
            RocketImpactSoundsPlayer.Play(true);
        }

        public static void StopScreamsSource()
        {
            Instance.screamsSource.Stop();
            RocketImpactSoundsPlayer.Play(false);
        }

        public static void PlayBulletPaperShotClip(float volume = 1f)
        {
            PlayAnySound(Instance.bulletPaperShotClip, volume);
        }

        public static void PlayCoffeeShedClip(float volume = 1f)
        {
            PlayAnySound(Instance.coffeeShedClip, volume);
        }

        public static void PlayComputerScreenEnterClip(float volume = 1f)
        {
            PlayAnySound(Instance.computerScreenEnterClip, volume);
        }

        public static void PlayComputerScreenExitClip(float volume = 1f)
        {
            PlayAnySound(Instance.computerScreenExitClip, volume);
        }

        public static void PlayDogPictureBreakClip(float volume = 1f)
        {
            PlayAnySound(Instance.dogPictureBreakClip, volume);
        }

        public static void PlayDogPictureHitClip(float volume = 1f)
        {
            PlayAnySound(Instance.dogPictureHitClip, volume);
        }

        public static void PlayDraggedObjectFailReleaseClip(float volume = 1f)
        {
            PlayAnySound(Instance.draggedObjectFailReleaseClip, volume);
        }

        public static void PlayDrawerFallClip(float volume = 1f)
        {
            PlayAnySound(Instance.drawerFallClip, volume);
        }

        public static void PlayDrawerOpenClip(float volume = 1f)
        {
            PlayAnySound(Instance.drawerOpenClip, volume);
        }

        public static void PlayElectricalOutletPluggedClip(float volume = 1f)
        {
            PlayAnySound(Instance.electricalOutletPluggedClip, volume);
        }

        public static void PlayElectricalOutletUnpluggedClip(float volume = 1f)
        {
            PlayAnySound(Instance.electricalOutletUnpluggedClip, volume);
        }

        public static void PlayFlyingPaperShotClip(float volume = 1f)
        {
            PlayAnySound(Instance.flyingPaperShotClip, volume);
        }

        public static void PlayGeorgeHitPrinter1Clip(float volume = 1f)
        {
            PlayAnySound(Instance.georgeHitPrinter1Clip, volume);
        }

        public static void PlayGeorgeHitPrinter2Clip(float volume = 1f)
        {
            PlayAnySound(Instance.georgeHitPrinter2Clip, volume);
        }

        public static void PlayGeorgeRemovePaperClip(float volume = 1f)
        {
            PlayAnySound(Instance.georgeRemovePaperClip, volume);
        }

        public static void PlayGeorgeTapPrinterClip(float volume = 1f)
        {
            PlayAnySound(Instance.georgeTapPrinterClip, volume);
        }

        public static void PlayInteractableObjectHoveredClip(float volume = 1f)
        {
            PlayAnySound(Instance.interactableObjectHoveredClip, volume);
        }

        public static void PlayLampOnOffClip(float volume = 1f)
        {
            PlayAnySound(Instance.lampOnOffClip, volume);
        }

        public static void PlayObjectDraggedClip(float volume = 1f)
        {
            PlayAnySound(Instance.objectDraggedClip, volume);
        }

        public static void PlayOutroPopupClip(float volume = 1f)
        {
            PlayAnySound(Instance.outroPopupClip, volume);
        }

        public static void PlayPaperPlaneShotClip(float volume = 1f)
        {
            PlayAnySound(Instance.paperPlaneShotClip, volume);
        }

        public static void PlayPhoneCallBeganClip(float volume = 1f)
        {
            PlayAnySound(Instance.phoneCallBeganClip, volume);
        }

        public static void PlayPhoneDialOpenClip(float volume = 1f)
        {
            PlayAnySound(Instance.phoneDialOpenClip, volume);
        }

        public static void PlayPhoneDigitComposedClip(float volume = 1f)
        {
            PlayAnySound(Instance.phoneDigitComposedClip, volume);
        }

        public static void PlayPhoneHungUpClip(float volume = 1f)
        {
            PlayAnySound(Instance.phoneHungUpClip, volume);
        }

        public static void PlayPhoneLastDigitDeletedClip(float volume = 1f)
        {
            PlayAnySound(Instance.phoneLastDigitDeletedClip, volume);
        }

        public static void PlayPhoneNumberErasedClip(float volume = 1f)
        {
            PlayAnySound(Instance.phoneNumberErasedClip, volume);
        }

        public static void PlayPhoneNumberUnknownClip(float volume = 1f)
        {
            PlayAnySound(Instance.phoneNumberUnknownClip, volume);
        }

        public static void PlayPrinterCrashClip(float volume = 1f)
        {
            PlayAnySound(Instance.printerCrashClip, volume);
        }

        public static void PlayPrinterReloadClip(float volume = 1f)
        {
            PlayAnySound(Instance.printerReloadClip, volume);
        }

        public static void PlayRocketImpactClip(float volume = 1f)
        {
            PlayAnySound(Instance.rocketImpactClip, volume);
        }

        public static void PlayTrashcanSearchedClip(float volume = 1f)
        {
            PlayAnySound(Instance.trashcanSearchedClip, volume);
        }

        public static void PlayUSBKeyPluggedClip(float volume = 1f)
        {
            PlayAnySound(Instance.usbKeyPluggedClip, volume);
        }

        public static void PlayVictoryClip(float volume = 1f)
        {
            PlayAnySound(Instance.victoryClip, volume);
        }

        public static void PlayZoomedPictureClip(float volume = 1f)
        {
            PlayAnySound(Instance.zoomedPictureClip, volume);
        }

        #endregion
    }
}
