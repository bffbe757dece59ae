/*
 * Wraps three game-server endpoints (login, take bonus, delete bonus) and turns their JSON replies
 * into WeChatStruct objects for the caller's callbacks. The one instance is created lazily, and
 * SetMono must be given a NetMono before any request, since all network work runs on that
 * component's coroutines. Each public method forwards to a private one that builds the URL from
 * m_Path, starts the request, and parses the reply in a handler. The login handler also copies the
 * returned profile into private fields. Take-bonus posts a JSON body carrying an MD5 signature
 * built from amount, user id and m_key.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using LitJson;

namespace WeChatNetwork
{
    /// <summary>
    /// Reply envelope shared by all endpoints; only the login handler reads data.
    /// </summary>
    public class WeChatStruct
    {
        public int code; //0成功 , -1失败
        public string msg; //返回内容
        public WeChatLoginData data;
    }

    /// <summary>
    /// Field names match the JSON keys because LitJson maps by member name; user_id arrives as a
    /// string and is parsed to int on login.
    /// </summary>
    public class WeChatLoginData
    {
        public string user_id; //用户ID
        public string nick_name; //用户昵称
        public string head_image; //用户头像
        public string share_code; //分享码
        public string download_url; //下载链接
        public int max_amount;
        public int total_amount;
    }

    public class WeChatSingleton
    {
        string m_info = "Nothing";

        static WeChatSingleton instance;

        NetMono mono; //辅助调用的mono

        private WeChatSingleton() { }

        //用户ID  
        private int user_Id;
        //用户昵称
        private string nick_name;
        //用户头像  
        private string head_image;
        //分享码  
        private string share_code;
        //下载链接  
        private string download_url;
        //当前提现额度
        private int max_amount;
        //总金额
        private int total_amount;

        /// <summary>
        /// Created on first access and kept afterwards; the private constructor makes this the only
        /// way to get an instance.
        /// </summary>
        public static WeChatSingleton Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WeChatSingleton();
                }
                return instance;
            }
        }

        /// <summary>
        /// Read from the GAMES_API environment variable once, when the instance is created, falling
        /// back to a default; every endpoint path is appended to it.
        /// </summary>
        string m_Path = Environment.GetEnvironmentVariable("GAMES_API") ?? "https://games-api.example";
        /// <summary>
        /// Appended after amount and user id to form the signature input.
        /// </summary>
        string m_key = "YOUR_SIGN_KEY";

        public void SetMono(NetMono mono)
        {
            __SetMono(mono);
        }

        public void WeChatLogin(string user_id, Action<WeChatStruct> callback)
        {
            __WeChatLogin(user_id, callback);
        }

        public void WeChatTakeBonus(int user_id, int amount, bool is_open ,Action<WeChatStruct> callback)
        {
            __WeChatTakeBonus( user_id, amount, is_open, callback);
        }

        public void WeChatTakeBonusDelete(int user_id,Action<WeChatStruct> callback)
        {
            __WeChatTakeBonusDelete( user_id , callback);
        }

        ///////////////////////////////////////////////////////
        //-----------------------私有方法--------------------
        ///////////////////////////////////////////////////////

        //设置mono
        void __SetMono(NetMono _mono)
        {
            mono = _mono;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of str with MD5 and returns 32 uppercase hex characters, two per
        /// byte.
        /// </summary>
        string UserMd5(string str)
        {
            //实例化一个md5对像
            using MD5 md5 = MD5.Create();
            // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
            byte[] encryptdata = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            // 通过使用循环，将字节类型的数组转换为字符串，此字符串是常规字符格式化所得
            // 为了保证互操作性，请始终指定“X2”格式说明符
            StringBuilder stringBuilder = new StringBuilder();
            // 循环遍历哈希数据的每一个字节并格式化为十六进制字符串
            for (int i = 0; i < encryptdata.Length; i++)
            {
                stringBuilder.Append(encryptdata[i].ToString("X2"));
            }
            return stringBuilder.ToString();

        }

        //登陆微信 
        void __WeChatLogin(string user_id, Action<WeChatStruct> callback)
        {
            // Without a mono, the request is only logged and the callback is never invoked.
            if (mono != null)
            {             
                string url = m_Path + "/login/get_wx_login_user_msg?user_id=" + user_id;
                // The handler caches the profile before the caller's callback runs, so the
                // callback can rely on the cached fields.
                mono.IGetDataCoroutine(url, (string Json) =>
                {
                    WeChatStruct info = __WeChatLoginCallBackHandle(Json);
                    callback?.Invoke(info);
                });
            }
            else
            {
                Debug.Log("WeChatSingleton __WeChatLogin mono is null");
            }
        }

        //领取福利 [Post调用]
        void __WeChatTakeBonus(int user_id,int amount,bool is_open , Action<WeChatStruct> callback)
        {
            if (mono != null)
            {
                string url = m_Path + "/api/wechat/take_bonus";

                // JsonMapper writes the field names as keys, so the body carries user_id, amount,
                // sign and is_open.
                TakeBonusStruct info = new TakeBonusStruct()
                {
                    user_id = user_id,
                    amount = amount,

                    sign = __SignHandle(user_id, amount),
                    is_open = is_open
                };
                string jsonData = JsonMapper.ToJson(info);
                mono.PostDataCoroutine(url, jsonData, (string Json) =>
                {
                    WeChatStruct bonusInfo = __WeChatTakeBonusCallBackHandle(Json);
                    callback?.Invoke(bonusInfo);
                });
            }
            else
            {
                Debug.Log("WeChatSingleton __WeChatTakeBonus mono is null");
            }
        }

        void __WeChatTakeBonusDelete(int user_id, Action<WeChatStruct> callback)
        {
            if (mono != null)
            {
                // The query key here is userId, not user_id as in login, and the request is a GET.
                string url = m_Path + "/api/wechat/take_bonus/delete?userId=" + user_id;
                mono.IGetDataCoroutine(url, (string Json) =>
                {
                    WeChatStruct info = __WeChatCallBackHandle(Json);
                    callback?.Invoke(info);
                });
            }
            else
            {
                Debug.Log("WeChatSingleton __WeChatTakeBonusDelete mono is null");
            }
        } 
  
        /// <summary>
        /// Example: amount 30 and user_id 5 hash the string "305" followed by m_key; the uppercase
        /// hex result is then lowercased.
        /// </summary>
        string __SignHandle(int user_id , int amount)
        {
            return UserMd5(amount.ToString() + user_id.ToString() + m_key).ToLower();
        }

        /// <summary>
        /// Plain parse with no code check and no logging; the caller receives whatever was parsed.
        /// </summary>
        WeChatStruct __WeChatCallBackHandle(string str)
        {
            return JsonMapper.ToObject<WeChatStruct>(str);
        }

        /// <summary>
        /// On code 0 copies the profile into the private fields; if user_id is not numeric,
        /// TryParse sets user_Id to 0. The same object is always returned.
        /// </summary>
        WeChatStruct __WeChatLoginCallBackHandle(string str)
        {
            WeChatStruct info = JsonMapper.ToObject<WeChatStruct>(str);
            if (info != null)
            {
                if(info.code == 0)
                {
                    int.TryParse(info.data.user_id, out user_Id);
                    nick_name = info.data.nick_name;
                    head_image = info.data.head_image;
                    share_code = info.data.share_code;
                    download_url = info.data.download_url;

                    max_amount = info.data.max_amount;
                    total_amount = info.data.total_amount;
                }
                else
                {
                    Debug.LogError($"Code:{info.code}Msg:{info.msg}");
                }
            }
            else
            {
                Debug.LogError("数据无法解析");
            }
            return info;
        }

        /// <summary>
        /// The code check only decides whether to log; the same object is returned on success and
        /// on failure, so callers must check code themselves.
        /// </summary>
        WeChatStruct __WeChatTakeBonusCallBackHandle(string str)
        {
            WeChatStruct info = JsonMapper.ToObject<WeChatStruct>(str);
            if (info != null)
            {
                if (info.code == 0)
                {
                    return info;
                }
                else
                {
                    Debug.LogError($"Code:{info.code}Msg:{info.msg}");
                }
            }
            else
            {
                Debug.LogError("数据无法解析");
            }
            return info;
        }
        

    }
}
