/*
 * Runs the tutorial arrows. Each Arrow's trigger reports its ArrowType to StepFinish, which
 * dispatches to one step handler. A step destroys its own arrow, reveals the next one, and toggles
 * the hero's move and hit permissions and the touch buttons' step flags to set up the following
 * step. In story mode past level 1 the first arrow is removed at Start, so it cannot trigger step
 * one.
 */
using UnityEngine;
using Assets.Sources;
using System.Linq;

namespace Assets.Sources
{
    public class ArrowWizard : MonoBehaviour
    {
        public GameObject Arrow1;
        public GameObject Arrow2;
        public GameObject Arrow3;
        public GameObject Arrow4;
        public GameObject Arrow5;
        public GameObject Arrow6;

        private TouchButtonSpace touchButtonSpace;
        private TouchButtons[] touchButtons;
        private HeroC1L1 heroC1L1;
        private Global global;


        public enum ArrowType
        {
            A1,
            A2,
            A3,
            A4,
            A5,
        }


        public void Start()
        {
            touchButtonSpace = FindObjectOfType<TouchButtonSpace>();
            heroC1L1 = FindObjectOfType<HeroC1L1>();
            touchButtons = FindObjectsOfType<TouchButtons>();
            global = FindObjectOfType<Global>();

            if (global.IsStoryMode && global.Level > 1)
            {
                Destroy(Arrow1);
            }
        }


        /// <summary>
        /// Five enum values map to five handlers, and the last handler clears both Arrow5 and
        /// Arrow6.
        /// </summary>
        public void StepFinish(ArrowType a)
        {
            switch (a)
            {
                case ArrowType.A1:
                    {
                        Step1Finish();
                        break;
                    }
                case ArrowType.A2:
                    {
                        Step2Finish();
                        break;
                    }
                case ArrowType.A3:
                    {
                        Step3Finish();
                        break;
                    }
                case ArrowType.A4:
                    {
                        Step4finish();
                        break;
                    }
                case ArrowType.A5:
                    {
                        Step5Finish();
                        break;
                    }
            }

        }


        private void Step1Finish()
        {
            Destroy(Arrow1.gameObject);
            Arrow2.GetComponent<SpriteRenderer>().enabled = true;
            touchButtonSpace.SetIsStep2True();
            heroC1L1.IsAllowedMove = false;
        }

        private void Step2Finish()
        {
            Destroy(Arrow2.gameObject);
            Arrow3.GetComponent<SpriteRenderer>().enabled = true;
            // Arrow3 also gets its collider enabled so its trigger can fire; the other steps only
            // turn on the next arrow's sprite.
            Arrow3.GetComponent<BoxCollider2D>().enabled = true;
            heroC1L1.IsAllowedMove = true;
            heroC1L1.IsAllowedHit = false;
        }

        private void Step3Finish()
        {
            Destroy(Arrow3.gameObject);
            Arrow4.GetComponent<SpriteRenderer>().enabled = true;
            heroC1L1.IsAllowedMove = false;
            // Besides blocking movement, the hero gets Move(0) and ExtraStop before the space
            // button is switched to step 4 and hitting is allowed again.
            heroC1L1.Move(0);
            heroC1L1.ExtraStop();
            touchButtonSpace.SetIsStep4True();
            heroC1L1.IsAllowedHit = true;
        }

        private void Step4finish()
        {
            Destroy(Arrow4.gameObject);
            heroC1L1.IsAllowedMove = true;
            Arrow5.GetComponent<SpriteRenderer>().enabled = true;
            Arrow6.GetComponent<SpriteRenderer>().enabled = true;
            // Every TouchButtons cached at Start gets the step-5 flag; buttons created after Start
            // are not in that array.
            touchButtons.ToList().ForEach(x => x.SetIsStep5True());
        }

        public void Step5Finish()
        {
            Destroy(Arrow5.gameObject);
            Destroy(Arrow6.gameObject);
        }
    }
}
