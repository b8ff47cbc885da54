/*
 * A trigger on the hero's box catches apples by name substring and, while isCanGetApple is true,
 * destroys them and reports each one to the hero as good or bad. Overlap with the tree is tracked
 * separately.
 */
using Assets.Sources;
using UnityEngine;

namespace Assets.Sources
{
    public class BoxC1L1 : MonoBehaviour
    {
        protected HeroC1L1 hero;
        protected bool isCanGetApple = true;

        // Use this for initialization
        void Start()
        {
            hero = FindObjectOfType<HeroC1L1>();
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void SetCanGetApple()
        {
            isCanGetApple = true;
        }
        public void SetCanNotGetApple()
        {
            isCanGetApple = false;
        }


        void OnTriggerEnter2D(Collider2D collider)
        {
            // Instantiated copies are named like AppleGood(Clone), which still passes the Contains
            // check.
            if (collider.gameObject.name.Contains("AppleGood") && isCanGetApple)
            {
                Destroy(collider.gameObject);
                hero.GetGoodApple();
            }

            if (collider.gameObject.name.Contains("AppleBad") && isCanGetApple)
            {
                hero.GetBadApple();
                Destroy(collider.gameObject);
            }

            // Tree proximity ignores isCanGetApple; entering sets hero.IsAroundAppleTree and
            // OnTriggerExit2D clears it.
            if (collider.gameObject.name.Contains("AppleTree"))
            {
                hero.IsAroundAppleTree = true;
            }
        }

        void OnTriggerExit2D(Collider2D collider)
        {
            if (collider.gameObject.name.Contains("AppleTree"))
            {
                hero.IsAroundAppleTree = false;
            }

        }
    }
}
