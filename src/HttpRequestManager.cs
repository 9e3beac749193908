/*
 * Fetches a URL with Unity's WWW in a coroutine, treats the response body as Base64-encoded UTF-8
 * JSON and passes the object parsed as T to a callback. The component is added on first use to
 * GameManager's GameObject, so GameManager must have woken first.
 */
using System.Collections;
using System.Text;
using UnityEngine;

namespace ShopOL
{
    public class HttpRequestManager : MonoBehaviour
    {
        private static HttpRequestManager m_Instance;
        public static HttpRequestManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = GameManager.Instance.gameObject.AddComponent<HttpRequestManager>();
                }
                return m_Instance;
            }
        }



        public void Request<T>(string url, System.Action<T> finishCallBack = null, bool FailedToDo = false)
        {
            StartCoroutine(RequestCoroutine<T>(url, finishCallBack, FailedToDo));
        }

        IEnumerator RequestCoroutine<T>(string url, System.Action<T> finishCallBack, bool FailedToDo)
        {

            WWW request = new WWW(url);
            yield return request;
            // A body that is not valid Base64 makes FromBase64String throw, which ends the
            // coroutine without calling back.
            if (request.isDone && string.IsNullOrEmpty(request.error))
            {
                byte[] decodedBytes = System.Convert.FromBase64String(request.text);//解密
                string resultJson = Encoding.UTF8.GetString(decodedBytes);

                Debug.Log(string.Format("Receive:{0}", resultJson));
                var t = JsonUtility.FromJson<T>(resultJson);
                if (finishCallBack != null) finishCallBack(t);
            }
            else if (FailedToDo)
            {
                // With FailedToDo set, a failed request still calls back, passing a new T made
                // through its parameterless constructor; otherwise a failure calls nothing.
                System.Type type = typeof(T);
                T t = (T)type.Assembly.CreateInstance(type.FullName);
                if (finishCallBack != null) finishCallBack(t);
            }
        }

    }

}
