/*
 * Runs the HTTP requests for WeChatSingleton, which is not a MonoBehaviour and so cannot start
 * coroutines itself. Start registers this component with the singleton, so requests made before
 * then are dropped by the singleton. Requests then go through IGetDataCoroutine or
 * PostDataCoroutine, which start Unity coroutines and return at once. When a request finishes, the
 * callback receives the response body text, on success and on failure alike. Update holds
 * debug-build test inputs that drive the three singleton calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace WeChatNetwork
{
    public class NetMono : MonoBehaviour
    {
        string m_info = "Nothing";
        int user_Id = 100680960; //暂时调试数据
        int m_amount;

        /// <summary>
        /// Must run before any singleton request; until it does, each request is logged and dropped
        /// without invoking its callback.
        /// </summary>
        void Start()
        {
            WeChatSingleton.Instance.SetMono(this);       
        }

        /// <summary>
        /// Each press starts a new request, and nothing stops requests from overlapping: right
        /// mouse logs in, middle mouse takes a bonus of 30 with is_open true, D deletes the bonus.
        /// </summary>
        void Update()
        {
            //测试按键只在开发版中有效
            if (!Debug.isDebugBuild) return;

            if (Input.GetMouseButtonDown(1))
            {
                WeChatSingleton.Instance.WeChatLogin("100680960", (WeChatStruct info) =>
                {
                    if(info != null)
                    {
                        Debug.Log($"回来的内容：{info.code}  id:{info.data.user_id}");
                    }
                });             
            }

            //测试领取福利
            if (Input.GetMouseButtonDown(2))
            {
                m_amount = 30;
                WeChatSingleton.Instance.WeChatTakeBonus(user_Id, m_amount, true, (WeChatStruct info) =>
                {
                    if (info != null)
                    {
                        Debug.Log($"回来的内容：{info.code}");
                    }
                });
            }

            //测试删除领取福利
            if (Input.GetKeyDown(KeyCode.D))
            {
                WeChatSingleton.Instance.WeChatTakeBonusDelete(user_Id, (WeChatStruct info) =>
                {
                    if (info != null)
                    {
                        Debug.Log($"回来的内容：{info.code}");
                    }
                });
            }
        }

        /// <summary>
        /// The request lives on this component's coroutine, so if the GameObject is destroyed or
        /// deactivated before it finishes, the callback never runs.
        /// </summary>
        public void IGetDataCoroutine(string url, Action<string> callback)
        {
            StartCoroutine(IGetData(url, callback));
        }

        public void PostDataCoroutine(string url, string jsondata, Action<string> callback)
        {
            StartCoroutine(__PostData(url, jsondata, callback));

        }
        /// <summary>
        /// All three branches pass the body text to the callback, so the caller's JSON parser also
        /// sees error bodies.
        /// </summary>
        IEnumerator IGetData(string url, Action<string> callback)
        {
            using (UnityWebRequest www = UnityWebRequest.Get(url))
            {
                //等待web请求返回
                yield return www.SendWebRequest();
                //等待出现错误
                if (www.error != null || www.isNetworkError)
                {
                    
                    Debug.Log(www.error);
                    callback?.Invoke(www.downloadHandler.text);
                }
                else if (www.responseCode == 200)
                {
                    //当请求状态码为200的时候，web请求成功返回
                    m_info = www.downloadHandler.text;
                    // Only this success path stores the body in m_info.
                    callback?.Invoke(m_info);
                }
                else
                {
                    Debug.LogError($"状态编号:{www.responseCode}返回内容:{www.downloadHandler.text}");
                    callback?.Invoke(www.downloadHandler.text);
                }
            }
        }

        /// <summary>
        /// Posts a form rather than JSON; the callback gets the body text whatever the outcome.
        /// </summary>
        IEnumerator IPostUrl( string url ,WWWForm form, Action<string> callback)
        {
            using (UnityWebRequest www = UnityWebRequest.Post(url, form))
            {
                yield return www.SendWebRequest();

                if (www.isNetworkError)
                {
                    Debug.Log(www.error);
                    callback?.Invoke(www.downloadHandler.text);
                    // Yielding the error string only waits a frame before the coroutine ends.
                    yield return www.error;
                }
                else if (www.responseCode == 200)
                {
                    Debug.Log(www.downloadHandler.text);
                    callback?.Invoke(www.downloadHandler.text);
                }
                else
                {
                    callback?.Invoke(www.downloadHandler.text);
                }
            }
        }

        /// <summary>
        /// Sends jsondata as a raw UTF-8 body with a JSON Content-Type; the using declaration
        /// disposes the request when the coroutine completes.
        /// </summary>
        public IEnumerator __PostData(string url , string jsondata, Action<string> callback)
        {
            

            byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsondata);

            using UnityWebRequest _request = new UnityWebRequest(url, "POST");

            _request.uploadHandler = new UploadHandlerRaw(postBytes);
            _request.downloadHandler = new DownloadHandlerBuffer();
            _request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");

            yield return _request.SendWebRequest();

            // Logs the status code for every response, before the result is checked.
            Debug.Log(_request.responseCode);

            // Either branch hands the body text to the callback; the error branch also logs the
            // error.
            if (_request.isHttpError || _request.isNetworkError)
            {
                Debug.LogError(_request.error);
                callback?.Invoke(_request.downloadHandler.text);
            }
            else
            {
                
                // 输出响应结果
                callback?.Invoke(_request.downloadHandler.text);
            }
        }

    }
}
