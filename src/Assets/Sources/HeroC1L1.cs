/*
 * Drives this mode's player character on top of Hero. Lives drains every physics step, and apples
 * raise or lower it. Reaching 100 either plays a story-mode victory or calls the next level, while
 * reaching zero starts death and then game over. The hero picks up a box by finishing a
 * sit-and-stand while touching one, and can hit only while carrying it. The box is sent
 * SetCanNotGetApple when a hit starts and SetCanGetApple when it ends. Settings come from the
 * Global object found at Start and from PlayerPrefs.
 */
using System.Collections;
using Assets.Sources;
using Assets.Sources.UI;
using UnityEngine;

namespace Assets.Sources
{
    public class HeroC1L1 : Hero
    {
        #region Bool vars

        /// <summary>
        /// isCanGetBox is true only between entering and leaving a collision with a Box-tagged
        /// object; isHaveBox becomes true only in GetBox.
        /// </summary>
        protected bool isHaveBox, isCanGetBox;
        private Global global;
        private AudioSource audioSource;

        #endregion

        /// <summary>
        /// Changed by FixedUpdate (drain), good apples (+10) and bad apples (-20); 100 or more
        /// triggers the win path and 0 or less triggers death.
        /// </summary>
        public float Lives = 100.0f;
        private bool isInitGui = false;
        private float x, y, height, width, stepLives;
        public GameObject BoxPrefab;
        protected GameObject box;
        private GameObject bob;

        #region Life bar GUI components

        public Texture BarBack, BarFront;
        public Color Color100Percent, Color50Percent, Color25Percent, Color10Percent;
        /// <summary>
        /// Set on the first pass of the story win branch so music and button changes happen once
        /// while that branch repeats every frame.
        /// </summary>
        private bool isStartVictory = false;
        private LifeBar lifeBar;
        #endregion

        public bool IsStartVictory { get { return isStartVictory; } }

        #region Collision vars

        public bool IsAroundAppleTree;

        #endregion

        #region Sounds vars

        public AudioClip GoodAppleSong, BadAppleSong, HitAppleTreeSong, VictorySong;

        #endregion

        #region Camera transfer vars

        public UnityEngine.Camera MainCamera;

        #endregion

        #region Basic methods

        /// <summary>
        /// Hides Hero.Start, so base.Start must run first to fetch the Animator and grant every
        /// permission flag.
        /// </summary>
        void Start()
        {
            base.Start();
            global = FindObjectOfType<Global>();
            audioSource = GetComponent<AudioSource>();
            audioSource.volume = PlayerPrefs.GetFloat(Options.SFX_VOLUME, 1f);

            lifeBar = FindObjectOfType<LifeBar>();

            bob = GameObject.Find("bob");

            if (global.IsStoryMode)
            {
                Destroy(bob);
            }

        }
        void Update()
        {
            // Raising Lives to 150 keeps it above the threshold, so this branch repeats every
            // frame. In story mode the camera keeps zooming toward size 2 and follows the hero.
            // Otherwise NextLevel is called on each frame that this holds.
            if (Lives >= 100.0f)
            {
                Lives = 150f;
                if (global.IsStoryMode)
                {
                    isVictory = true;
                    IsAllowedHit = false;
                    IsAllowedMove = false;
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    MainCamera.orthographicSize -= Time.deltaTime * 5;
                    MainCamera.orthographicSize = MainCamera.orthographicSize < 2 ? 2 : MainCamera.orthographicSize;
                    MainCamera.transform.position = new Vector3(transform.position.x, 6f, MainCamera.transform.position.z);
                    if (!isStartVictory)
                    {
                        audioSource.clip = VictorySong;
                        audioSource.Play();
                        isStartVictory = true;
                        global.StopMusiv();
                        global.HideMobileButtons();
                    }

                }
                else
                {
                    global.NextLevel();
                }
            }

            base.Update();
            UpdateAnimation();

            // Die clears the permission behind isCanDie, so death starts once even though Lives
            // stays at zero.
            if (Lives <= 0f && isCanDie)
            {
                Die();
            }

            lifeBar.ChangeLife(Lives);
            // Each check overwrites the last, so the lowest band wins: Lives 8 ends with
            // Color10Percent, and Lives 30 ends with Color50Percent.
            lifeBar.ChangeColor(Color100Percent);
            if (Lives < 50)
            {
                lifeBar.ChangeColor(Color50Percent);
            }
            if (Lives < 25)
            {
                lifeBar.ChangeColor(Color25Percent);
            }
            if (Lives < 10)
            {
                lifeBar.ChangeColor(Color10Percent);
            }
        }
        /// <summary>
        /// Drains 0.006 × (1 + Level) per physics step, e.g. 0.018 at level 2; a value that dips
        /// just below zero is set to 0 on the next step.
        /// </summary>
        protected void FixedUpdate()
        {
            base.FixedUpdate();
            Lives = Lives <= 0f ? 0f : Lives - (0.006f + 0.006f * global.Level);
        }
        #endregion

        /// <summary>
        /// Reached only in debug builds through Hero.Update: keypad minus empties Lives, and keypad
        /// plus sets 101 to trigger the win path.
        /// </summary>
        protected override void InputEventsForDebug()
        {
            if (Input.GetKeyDown(KeyCode.KeypadMinus))
            {
                Lives = 0f;
            }
            if (Input.GetKeyDown(KeyCode.KeypadPlus))
            {
                Lives = 101;
            }
        }
        protected override void UpdateAnimation()
        {
            base.UpdateAnimation();
            anim.SetBool("isHaveBox", isHaveBox);
        }
        /// <summary>
        /// Destroys every Box-tagged object, including the one being touched, then spawns a box
        /// parented to the hero at a fixed local offset that overrides the spawn position. Sitting
        /// down is disabled from then on.
        /// </summary>
        protected void GetBox()
        {
            isHaveBox = true;
            IsAllowedSitDown = false;
            foreach (var boxToDestr in GameObject.FindGameObjectsWithTag("Box"))
            {
                DestroyObject(boxToDestr);
            }
            box = (GameObject)Instantiate(BoxPrefab, new Vector3(1f, 1f, 0f), new Quaternion());
            box.transform.parent = transform;
            box.transform.localPosition = new Vector3(0.22f, 0.05f);
        }

        protected void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.tag == "Box")
            {
                isCanGetBox = true;
            }
        }
        protected void OnCollisionExit2D(Collision2D collision)
        {
            if (collision.gameObject.tag == "Box")
            {
                isCanGetBox = false;
            }
        }

        /// <summary>
        /// The box is taken only when a sit-and-stand cycle finishes while the hero is still
        /// touching a box.
        /// </summary>
        protected override void StandUpComplete()
        {
            if (isCanGetBox)
            {
                GetBox();
            }
            base.StandUpComplete();
        }

        #region Get Apple

        /// <summary>
        /// The sound is skipped after victory so the victory music keeps playing, but the score is
        /// still added.
        /// </summary>
        public void GetGoodApple()
        {
            Lives += 10f;
            global.AddScore();
            if (!isVictory)
            {
                audioSource.clip = GoodAppleSong;
                audioSource.Play();
            }
        }
        public void GetBadApple()
        {
            Lives -= 20f;
            if (!isVictory)
            {
                audioSource.clip = BadAppleSong;
                audioSource.Play();
            }


            if (global.IsVibrate)
            {
                Handheld.Vibrate();
            }
        }

        #endregion

        #region Override Events (Hit, Die)

        /// <summary>
        /// box is non-null here because isHaveBox is set only in GetBox; HitCompleted re-enables
        /// apple catching.
        /// </summary>
        public override void Hit()
        {
            if (isCanHit && isHaveBox)
            {
                box.SendMessage("SetCanNotGetApple");
                base.Hit();
            }
        }

        protected override void HitCompleted()
        {
            base.HitCompleted();
            if (IsAroundAppleTree)
            {
                FindObjectOfType<AppleTree>().SendMessage("HeroHit");
                audioSource.clip = HitAppleTreeSong;
                audioSource.Play();
            }
            box.SendMessage("SetCanGetApple");
        }
        /// <summary>
        /// The null check is needed because the hero can die before ever picking up a box.
        /// </summary>
        protected override void Die()
        {
            base.Die();
            if (box != null)
            {
                box.SendMessage("SetCanNotGetApple");
            }
        }

        #endregion

        private void OnGUI()
        {
        }

        /// <summary>
        /// Завершает Die
        /// </summary>
        protected override void DieCompleted()
        {
            base.DieCompleted();
            global.GameOver();
        }

        public void SetVolume(float value)
        {
            audioSource.volume = value;
        }

        #region Support method
        /// <summary>
        /// Останавливает перемещение по оси Y в результате столкновения
        /// </summary>
        public void ExtraStop()
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
            StartCoroutine(DisableExtraStop());
        }
        /// <summary>
        /// Restores physics after half a second; each ExtraStop call starts its own timer.
        /// </summary>
        IEnumerator DisableExtraStop()
        {
            yield return new WaitForSeconds(0.5f);
            GetComponent<Rigidbody2D>().isKinematic = false;
        }

        public void Victory()
        {
            global.NextLevel();
        }

        #endregion
    }
}
