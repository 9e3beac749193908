using UnityEngine;
using DG.Tweening;
namespace ShopOL
{
    /// <summary>
    /// Gives the attached element a short scale pulse every five seconds.
    /// </summary>
    public class RideoShake : MonoBehaviour
    {
        private RectTransform m_RectTransform;
        private float waitTime = 5f;
        Sequence m_Tweenr;
        // Use this for initialization
        void Start()
        {
            m_RectTransform = gameObject.GetComponent<RectTransform>();
            // The sequence is kept alive and paused so it can be restarted each time instead of
            // built again.
            m_Tweenr = DOTween.Sequence().Append(m_RectTransform.DOScale(new Vector3(m_RectTransform.localScale.x + 0.03f, m_RectTransform.localScale.y + 0.03f, 1), 0.2f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo)).SetAutoKill(false).Pause();

        }

        // Update is called once per frame
        void Update()
        {
            if (waitTime > 0)
            {
                waitTime -= Time.deltaTime;
            }

            if (waitTime < 0)
            {
                // Finishing any running tween on the transform first stops pulses from stacking
                // and drifting the scale.
                m_RectTransform.DOComplete();
                m_Tweenr.Restart();
                waitTime = 5f;
            }
        }

        // The kept sequence is not killed by itself, so it is killed with its object.
        void OnDestroy()
        {
            m_Tweenr.Kill();
        }
    }
}
