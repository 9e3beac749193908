/*
 * Counts complete() calls and, once the count reaches needNumber, hides closeObjects, shows
 * openObjects and invokes each useRsult event.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ShopOL
{
    public class MulitComplete : MonoBehaviour
    {
        int countNumber = 0;
        public int needNumber = 0;
        public GameObject[] closeObjects;
        public GameObject[] openObjects;

        public UnityEvent[] useRsult;

        public void complete()
        {
            countNumber++;
            // The count is never reset, so every call from the needNumber-th on repeats all three
            // steps; with needNumber 3, the third and fourth calls both fire.
            if (countNumber >= needNumber)
            {
                for (int i = 0; i < closeObjects.Length; i++)
                {
                    closeObjects[i].SetActive(false);
                }
                for (int i = 0; i < openObjects.Length; i++)
                {
                    openObjects[i].SetActive(true);
                }
                for (int i = 0; i < useRsult.Length; i++)
                {
                    useRsult[i].Invoke();
                }

            }
        }
    }
}
