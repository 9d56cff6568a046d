/*
 * Spawns paper projectiles from a printer by stage: planes in stage 0, flying papers in stages 1
 * and 2, rapid bullets with camera shakes in stage 3. Update adds frame time to a timer, and each
 * spawn method fires once when the timer passes the next interval, then resets it with new random
 * jitter. Timed pause coroutines stop spawning and can then advance the stage and return to Idle.
 * Game-state and stage events unpause the spawner after the introduction and speed up stage 2.
 */
using System;
using System.Collections;
using ZENNOVEX.Interaction.Object;
using ZENNOVEX.Tools;
using RenveDex;
using RenveDex.Mathematics;
using UnityEngine;

namespace ZENNOVEX.Manager
{
    public class PrinterBehaviourManager : Singleton<PrinterBehaviourManager>
    {
        //PUBLIC METHODS//////////////////
        public static void IncreasePaperPlanesRate(float planesOffsetDecrement)
        {
            // A smaller offset means planes come more often; a decrement of 0.2 turns a 1 second
            // base into 0.8.
            Instance.paperPlanesSpawnOffset -= planesOffsetDecrement;
        }

        public void PauseForSeconds(float seconds, Action afterCoroutineCallback = null)
        {
            // A plain pause that changes neither the stage nor the game state.
            StartCoroutine(this.PauseForSecondsCoroutine(seconds, false, false, afterCoroutineCallback));
        }

        public void PauseAfterBossExecutable(float seconds)
        {
            MusicManager.FadeOutMusic(1, EasingCurve.SineInOut);
            // The stage advances and Idle returns before the screams callback runs. The reload
            // sound plays 1.5 seconds in, during the pause.
            StartCoroutine(this.PauseForSecondsCoroutine(seconds, true, true, SoundEffectsManager.PlayScreamsSource));
            StartCoroutine(this.PlayReloadSound());
        }

        public void PauseAfterRepairmanFixProgram(float seconds)
        {
            MusicManager.FadeOutMusic(1, EasingCurve.SineInOut);
            StartCoroutine(this.PauseForSecondsCoroutine(seconds, true, true));
        }
        public void PauseAfterThirdHit(float seconds)
        {
            MusicManager.FadeOutMusic(1, EasingCurve.SineInOut);
            StartCoroutine(this.PauseForSecondsCoroutine(seconds, true, true));
        }

        public void Stop()
        {
            // Nothing in this class clears Stopped, so Update spawns nothing from then on.
            Stopped = true;
        }
        //////////////////PUBLIC METHODS
        //SERIALIZEDS PRIVATES/////////////////////////
        [SerializeField] private GameObject paperPlanePrefab;
        [SerializeField] private GameObject flyingPaperPrefab;
        [SerializeField] private GameObject bulletPaperPrefab;
        [SerializeField] private Transform basePapersSpawnPivot;
        [SerializeField] private Transform bulletPapersSpawnPivot;
        [SerializeField] private Transform bulletPapersForwardReference;
        [SerializeField] private Printer printer;
        [SerializeField] private bool enabledOnStart;
        [SerializeField] private float bulletPapersRandomAngle = 30;
        [SerializeField] private float paperPlanesSpawnOffset = 1;
        [SerializeField] private float paperPlanesSpawnRandomOffset = 0.33f;
        [SerializeField] private float flyingPapersSpawnOffset = 0.3f;
        [SerializeField] private float flyingPapersSpawnRandomOffset = 0.15f;
        [SerializeField] private float bulletPapersSpawnOffset = 0.05f;
        [SerializeField] private int bulletPapersShakeFrequency = 10;
        [SerializeField] private int bulletPapersShakeFrequencyRandomOffset = 5;
        [SerializeField] private float bulletPapersShakeMinTrauma = 0.2f;
        [SerializeField] private float bulletPapersShakeMaxTrauma = 0.5f;
        [SerializeField] private float stage2Multiplier = 2f;
        /////////////////////SERIALIZEDS PRIVATES

        //PROPERTIES///////////////
        public bool Paused { get; private set; }
        public bool Stopped { get; private set; }
        public Printer Printer { get { return printer; } }
        ///////////////PROPERTIES

        //PRIVATES/////////////////////////
        private float nextSpawn;
        private float spawnTimer = 0;
        private int shakesCounter;
        /// <summary>
        /// nextShake starts at 0, so the first bullet always shakes the camera.
        /// </summary>
        private int nextShake;

        private Vector3 EvaluateBulletPaperDirection()
        {
            // Turns the reference's up vector about z by a random angle within plus or minus
            // bulletPapersRandomAngle.
            return Quaternion.Euler(0, 0, UnityEngine.Random.Range(-bulletPapersRandomAngle, bulletPapersRandomAngle)) * bulletPapersForwardReference.up;
        }
        private void OnGameStateChanged(GameStateManager.E_GameState previousState, GameStateManager.E_GameState newState)
        {
            // Leaving the introduction state, whatever the new state is, restarts spawning.
            if (previousState == GameStateManager.E_GameState.Introduction)
            {
                Paused = false;
            }

        }
        private IEnumerator PauseForSecondsCoroutine(float seconds, bool nextStageAfterPause, bool backToIdleState = false, Action afterCoroutineCallback = null)
        {
            // While Paused is set, Update returns early, so spawnTimer does not grow during the
            // pause.
            Paused = true;
            yield return new WaitForSeconds(seconds);
            Paused = false;
            if (nextStageAfterPause)
            {
                StageManager.GoToNextStage();
            }
            if (backToIdleState)
            {
                GameStateManager.TransitionToState(GameStateManager.E_GameState.Idle);
            }

            afterCoroutineCallback?.Invoke();
        }
        private IEnumerator PlayReloadSound()
        {
            yield return new WaitForSeconds(1.5f);
            SoundEffectsManager.PlayPrinterReloadClip(1);
        }
        private void ResetTimer(float nextSpawn)
        {
            this.spawnTimer = 0;
            this.nextSpawn = nextSpawn;
        }
        private void SpawnBulletPapers()
        {
            if (spawnTimer > nextSpawn)
            {
                GameObject bullet = Pool.Instance.GetObject(bulletPaperPrefab);
                bullet.transform.position = bulletPapersSpawnPivot.position;
                // The bullet's right axis is set opposite to the computed direction.
                bullet.transform.right = -EvaluateBulletPaperDirection();
                this.ResetTimer(bulletPapersSpawnOffset);

                shakesCounter++;
                // The integer Random.Range excludes its max. With frequency 10 and offset 5,
                // nextShake is 5 to 14, so a shake comes after every 6 to 15 bullets.
                if (shakesCounter > nextShake)
                {
                    CameraShakeManager.AddTrauma(UnityEngine.Random.Range(bulletPapersShakeMinTrauma, bulletPapersShakeMaxTrauma));
                    shakesCounter = 0;
                    nextShake = bulletPapersShakeFrequency + UnityEngine.Random.Range(-bulletPapersShakeFrequencyRandomOffset, bulletPapersShakeFrequencyRandomOffset);
                }
                SoundEffectsManager.PlayBulletPaperShotClip(0.3f);
            }
        }
        private void SpawnFlyingPapers()
        {
            if (spawnTimer > nextSpawn)
            {
                Pool.Instance.GetObject(flyingPaperPrefab).transform.position = basePapersSpawnPivot.position;
                // With 0.3 and 0.15, the next flying paper comes after 0.15 to 0.45 seconds.
                this.ResetTimer(this.flyingPapersSpawnOffset + UnityEngine.Random.Range(-flyingPapersSpawnRandomOffset, flyingPapersSpawnRandomOffset));
                SoundEffectsManager.PlayFlyingPaperShotClip(1);
            }
        }
        private void SpawnPaperPlanes()
        {
            if (spawnTimer > nextSpawn)
            {
                // No position is set for planes, unlike the other projectiles.
                Pool.Instance.GetObject(paperPlanePrefab);
                this.ResetTimer(paperPlanesSpawnOffset + UnityEngine.Random.Range(-paperPlanesSpawnRandomOffset, paperPlanesSpawnRandomOffset));
                SoundEffectsManager.PlayPaperPlaneShotClip(0.7f);
            }
        }
        private void Start()
        {
            GameStateManager.GameStateChanged += OnGameStateChanged;
            StageManager.StageChanged += OnStageChanged;
            // Without enabledOnStart the spawner waits for the end of the introduction.
            Paused = !enabledOnStart;
        }

        private void OnStageChanged(int newStageIndex)
        {
            // Each stage 2 event divides again. From 0.3 and 0.15 the interval becomes 0.15, give
            // or take up to 0.075.
            if (newStageIndex == 2)
            {
                flyingPapersSpawnOffset /= stage2Multiplier;
                flyingPapersSpawnRandomOffset /= stage2Multiplier;
            }
        }

        private void Update()
        {
            if (Paused || Stopped)
                return;

            // At most one projectile spawns per frame. At 60 fps the 0.05 bullet interval needs
            // four frames to be passed, since the check is strictly greater.
            spawnTimer += Time.deltaTime;
            // Stages above 3 spawn nothing.
            switch (StageManager.GetCurrentStage())
            {
                case 0:
                    {
                        SpawnPaperPlanes();
                        break;
                    }
                case 1:
                case 2:
                    {
                        SpawnFlyingPapers();
                        break;
                    }
                case 3:
                    {
                        SpawnBulletPapers();
                        break;
                    }
            }
        }
        /////////////////////////PRIVATES
    }
}
