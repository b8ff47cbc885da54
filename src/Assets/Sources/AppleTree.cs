/*
 * Once hit by the hero, the tree drops apples and seasonal leaves at random points inside the
 * MinX..MaxX, MinY..MaxY box for five seconds, with its animator's hit layers weighted on. HeroHit
 * stops running coroutines, then starts the hit window and the leaf spawner. Both spawners loop
 * only while IsActive holds, so clearing it after the five seconds ends them at their next check.
 * Apple lifetime and spawn delay shrink as the global Level rises.
 */
using UnityEngine;
using System.Collections;

namespace Assets.Sources
{
    public class AppleTree : MonoBehaviour
    {
        public float FailAppleTime = 1f;
        public bool IsActive;

        public GameObject AppleGood;
        public GameObject AppleBad;

        public GameObject LeafSpring;
        public GameObject LeafSummer;
        public GameObject LeafAutumn;
        public GameObject LeafWinter;

        public float MinX;
        public float MaxX;
        public float MinY;
        public float MaxY;

        public float MaxDelay;
        public float MinDelay;

        public Seasons.Season Season;


        private Global global;
        private Animator anim;

        // Use this for initialization
        void Start()
        {
            IsActive = true;

            anim = GetComponent<Animator>();
            StopAnimationHit();
            global = FindObjectOfType<Global>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Layer 0 is the base layer and is left alone; every layer from 1 up is muted here and set
        /// to full weight by StartAnimationHit.
        /// </summary>
        private void StopAnimationHit()
        {
            for (var i = 1; i < anim.layerCount; i++)
            {
                anim.SetLayerWeight(i, 0f);
            }
        }

        private void StartAnimationHit()
        {
            for (var i = 1; i < anim.layerCount; i++)
            {
                anim.SetLayerWeight(i, 1f);
            }
        }


        public void HeroHit()
        {
            IsActive = false;

            StopAllCoroutines();

            // HeroHitReceive must start first because it sets IsActive true before its first
            // yield, and SpawnLeafs checks IsActive immediately; in the other order the leaf loop
            // would exit at once.
            StartCoroutine(HeroHitReceive());
            StartCoroutine(SpawnLeafs());
        }


        IEnumerator HeroHitReceive()
        {
            IsActive = true;

            StartCoroutine(SpawnApples());
            StartAnimationHit();

            yield return new WaitForSeconds(5f);
            IsActive = false;
            StopCoroutine(SpawnApples());
            StopAnimationHit();
        }

        IEnumerator SpawnApples()
        {
            while (IsActive)
            {
                //apple bad - in 1/5 cases
                var apple = Random.Range(0, 5) != 0 ? AppleGood : AppleBad;
                // These fields are set on the prefab before Instantiate, so the clone starts
                // kinematic, linked to this tree and with a level-scaled lifetime. With
                // FailAppleTime 1 and Level 5, LiveFail is 1 - 0.35 = 0.65 s.
                var appleComp = apple.GetComponent<Apple>();
                appleComp.LiveFail = FailAppleTime - .07f * global.Level;
                apple.GetComponent<Rigidbody2D>().isKinematic = true;
                appleComp.AppleTree = this;
                Instantiate(apple, new Vector3(Random.Range(MinX, MaxX), Random.Range(MinY, MaxY), 0), new Quaternion());

                // Delays shrink with Level, the minimum floored at 0 and the maximum kept at least
                // the minimum. MinDelay 0.2, MaxDelay 0.5 and Level 10 give a wait of 0.1 to 0.2
                // s.
                var minDelay = MinDelay - .01f * global.Level;
                minDelay = minDelay < 0 ? 0 : minDelay;

                var maxDelay = MaxDelay - .03f * global.Level;
                maxDelay = maxDelay > minDelay ? maxDelay : minDelay;

                yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));
            }
            
        }


        IEnumerator SpawnLeafs()
        {
            while (IsActive && global.IsParticles)
            {
                GameObject leaf = null;

                switch (Season)
                {
                    case Seasons.Season.Autumn:
                        {
                            leaf = LeafAutumn;
                            break;
                        }
                    case Seasons.Season.Spring:
                        {
                            leaf = LeafSpring;
                            break;
                        }
                    case Seasons.Season.Summer:
                        {
                            leaf = LeafSummer;
                            break;
                        }
                    case Seasons.Season.Winter:
                        {
                            leaf = LeafWinter;
                            break;
                        }
                }

                Instantiate(leaf, new Vector3(Random.Range(MinX, MaxX), Random.Range(MinY, MaxY), 0), new Quaternion());
                yield return new WaitForSeconds(Random.Range(.1f, 1f));
            }

        }
    }
}
