/*
 * Shows seven withdrawal amounts, lets the player pick one, displays the conditions for it, and on
 * request pays it out through a WeChat login and two server calls. _OnInit binds the UI, pauses
 * play and runs TakeWithCheck, which hides one of the two small items and selects the other. Each
 * selection sets _index and money and calls UpdateTask, which writes the condition text and may
 * reset or rotate counters in the shared HB_JsonData before saving it. A withdraw tap runs
 * __TiXianTip, __LoginWeChat, __UsedOpenId2Server and __ServerTakeBonus in turn, keeping the
 * button disabled until one fails or the payout succeeds.
 */
using System;
using System.Collections.Generic;
using welvabex;
using proParkingTycoon;
using UnityEngine;
using UnityEngine.UI;

namespace proGiveMeALoop
{
    /// <summary>
    /// 提现界面
    /// </summary>
    public partial class PanelWithdraw_New : BasePanel
    {
        /// <summary>
        /// Holds items named item0, item1 and so on. Its child count sets how many buttons are
        /// bound, and each index also reads nums, so it must not exceed the seven amounts, while
        /// _AddEvent needs all seven.
        /// </summary>
        private Transform Grids;
        /// <summary>
        /// Selection marker; it is reparented under the chosen button and centred there.
        /// </summary>
        private Transform imgChoose;
        private Button btnClose;
        private Button btnWithdraw;
        private List<Button> btnItems;
        private Text txtAllMoney;
        private List<Text> numTxts;
        private Text taskTxt1;
        private Text taskTxt2;

        private GameData gameData;
        /// <summary>
        /// Shared, saved progress record: balance, withdrawal flags, day and video counters and
        /// task loop state. This panel both reads and changes it.
        /// </summary>
        private HB_JsonData data;
        /// <summary>
        /// Selected grid slot; it picks the case in UpdateTask.
        /// </summary>
        private int _index;
        /// <summary>
        /// Amount of the selected slot in yuan, copied from nums; __TiXianTip and __ServerTakeBonus
        /// read it.
        /// </summary>
        private double money;

        /// <summary>
        /// Set from the WeChat openId only when that parses as an int; otherwise it stays 0.
        /// </summary>
        private int m_intMyOpenId = 0;
        private int m_intMyUserId = 0;

        public PanelWithdraw_New()
        {
            ABpath("Panel_New/PanelWithdraw");
        }

        /// <summary>
        /// Amount per grid slot, by index. Slots 1, 2 and 3 also own the 5Dime, 5Yuan and 10Yuan
        /// counters in data. Amounts of 5 or more always end in the condition toast in __TiXianTip.
        /// </summary>
        private List<double> nums = new List<double>()
        {
            0.3,
            0.5,
            5,
            10,
            100,
            200,
            300
        }; //领取奖励的金额
        

        /// <summary>
        /// Texts for the 0.5 slot's rotating second condition, indexed by data.taskIndexBy5Dime and
        /// paired with taskTarget1.
        /// </summary>
        private List<String> task1 = new List<string>()
        {
            "2.每天通关20关。",
            "2.累计宝箱抽奖20次。",
            "2.累计转盘抽奖20次。",
            "2.累计在线30分钟。",
            "2.累计进金球30个。"
        };
        
        /// <summary>
        /// Same role for the 5 slot, indexed by taskIndexBy5Yuan and paired with taskTarget2.
        /// </summary>
        private List<String> task2 = new List<string>()
        {
            "2.每天通关20关。",
            "2.累计宝箱抽奖30次。",
            "2.累计转盘抽奖30次。",
            "2.累计在线45分钟。",
            "2.累计进金球30个。"
        };
        
        /// <summary>
        /// Same role for the 10 slot, indexed by taskIndexBy10Yuan and paired with taskTarget3.
        /// </summary>
        private List<String> task3 = new List<string>()
        {
            "2.每天通关20关。",
            "2.累计宝箱抽奖40次。",
            "2.累计转盘抽奖40次。",
            "2.累计在线60分钟。",
            "2.累计进金球30个。"
        };

        /// <summary>
        /// Goal for each of the five rotating tasks; progress in taskDateBy5Dime at the same index
        /// must reach it before the task advances. All three text lists and goal arrays need five
        /// entries, because the indices wrap after 4.
        /// </summary>
        private int[] taskTarget1 = new int[]
        {
            20,
            20,
            20,
            30,
            30
        };
        
        private int[] taskTarget2 = new int[]
        {
            20,
            30,
            30,
            45,
            30
        };
        
        private int[] taskTarget3 = new int[]
        {
            20,
            40,
            40,
            60,
            30
        };
        
        //关卡要求
        private int passlv1 = 25;
        /// <summary>
        /// A level gate passes only when currentLv is strictly greater, while the text shows
        /// currentLv - 1 out of the gate. At currentLv 51, the 0.5 slot shows 50/50 and passes.
        /// </summary>
        private int passlv2 = 50;
        private int passlv3 = 100;
        private int passlv4 = 300;
        
        //登录天数要求
        private int loadDate1 = 2;
        /// <summary>
        /// Day counts are compared with &gt;=. loadDate1 is the day gate for the 0.5 slot,
        /// loadDate2 for the 5 slot and loadDate3 for the 10 slot.
        /// </summary>
        private int loadDate2 = 7;
        private int loadDate3 = 15;

        //视频个数要求
        private int vedioCount1 = 20;
        /// <summary>
        /// Video counts are also compared with &gt;=, for the same three slots in the same order.
        /// </summary>
        private int vedioCount2 = 100;
        private int vedioCount3 = 200;

        protected override void _OnInit()
        {
            gameData = Singleton<DataManager>.Instance.data;
            data = Singleton<HB_DataManager>.Instance.data;

            btnClose = m_myGo.transform.Find("Bg/btnClose").GetComponent<Button>();
            Grids = m_myGo.transform.Find("Bg/Grids").transform;
            imgChoose = m_myGo.transform.Find("Bg/imgChoose").transform;
            btnWithdraw = m_myGo.transform.Find("Bg/btnWithdraw").GetComponent<Button>();
            txtAllMoney = m_myGo.transform.Find("Bg/txtAllMoney").GetComponent<Text>();
            taskTxt1 = m_myGo.transform.Find("Bg/imgTiaoJian/txtTiaoJian1").GetComponent<Text>();
            taskTxt2 = m_myGo.transform.Find("Bg/imgTiaoJian/txtTiaoJian2").GetComponent<Text>();
            // Balance is shown with two decimals; for example, 1.5 becomes 1.50元.
            txtAllMoney.text = data.TotleRedMoney.ToString("f2") + "元";

            btnItems = new List<Button>();
            numTxts = new List<Text>();
            // Each child must be named item plus its index and have a Text child; its label comes
            // from nums at that index.
            for (int i = 0; i < Grids.childCount; i++)
            {
                Button _btn = m_myGo.transform.Find("Bg/Grids/item" + i).GetComponent<Button>();
                btnItems.Add(_btn);

                Text _num = m_myGo.transform.Find("Bg/Grids/item" + i + "/Text").GetComponent<Text>();
                _num.text = nums[i] + "元";

                numTxts.Add(_num);
            }

            // Starts the marker on slot 0; TakeWithCheck moves it right after.
            imgChoose.SetParent(btnItems[0].transform);
            imgChoose.localPosition = Vector3.zero;
            // Blocks player input here and freezes scaled time below; __BtnClose undoes both.
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = false;

            // Needs btnItems already filled, since it indexes slots 0 and 1 and selects one. That
            // selection also sets money before any withdraw tap.
            TakeWithCheck();

            Time.timeScale = 0;
        }

        /// <summary>
        /// Each listener passes a literal index, so every button keeps its own slot. The list must
        /// hold at least seven buttons.
        /// </summary>
        protected override void _AddEvent()
        {
            base._AddEvent();
            //按键监听注册
            btnClose.onClick.AddListener(__BtnClose);
            btnWithdraw.onClick.AddListener(__TiXianTip);

            btnItems[0].onClick.AddListener(() => { __BtnGridItem(0); });
            btnItems[1].onClick.AddListener(() => { __BtnGridItem(1); });
            btnItems[2].onClick.AddListener(() => { __BtnGridItem(2); });
            btnItems[3].onClick.AddListener(() => { __BtnGridItem(3); });
            btnItems[4].onClick.AddListener(() => { __BtnGridItem(4); });
            btnItems[5].onClick.AddListener(() => { __BtnGridItem(5); });
            btnItems[6].onClick.AddListener(() => { __BtnGridItem(6); });
        }

        //点击物体道具选择监听
        private void __BtnGridItem(int index)
        {
            ToolsManager.Instance.PlayAudio(0, false);
            // These two values drive UpdateTask and the whole withdraw chain.
            _index = index;
            money = nums[index];
            imgChoose.SetParent(btnItems[index].transform);
            // Zeroing the local position after reparenting centres the marker on the new button.
            imgChoose.localPosition = Vector3.zero;
            UpdateTask();
        }

        
        /// <summary>
        /// Runs the same loop-unlock checks as TakeWithCheck, then adds one to the video count and
        /// to every day counter. It adds one to the current task's progress for slot 1, 2 or 3 if
        /// that slot's loop is unlocked, then saves and refreshes. The checks read the counters
        /// before they grow, so a video count going from 19 to 20 here unlocks nothing until the
        /// next call.
        /// </summary>
        private void BtnTest(int index)
        {
            if (Singleton<DataManager>.Instance.data.currentLv > passlv2 && data.loadDayCountBy5Dime >= loadDate1 && data.vedioCount >= vedioCount1 && data.is5Withdraw)
            {
                data.isLoopTaskBy5Dime = true;
            }
            
            if(Singleton<DataManager>.Instance.data.currentLv > passlv3 && data.loadDayCountBy5Yuan >= loadDate2 && data.vedioCount >= vedioCount2)
                data.isLoopTaskBy5Yuan = true;
            
            if(Singleton<DataManager>.Instance.data.currentLv > passlv4 && data.loadDayCountBy10Yuan >= loadDate3 && data.vedioCount >= vedioCount3)
                data.isLoopTaskBy10Yuan = true;

            data.vedioCount++;
            data.loadDayCount++;
            data.loadDayCountBy5Dime++;
            data.loadDayCountBy5Yuan++;
            data.loadDayCountBy10Yuan++;
            
            Debug.Log("登录天数：0.5:" + data.loadDayCountBy5Dime + "_5:" + data.loadDayCountBy5Yuan + "_10:" + data.loadDayCountBy10Yuan);

            // Only the slot passed in gets task progress, and only if its loop flag is already
            // true.
            if (index == 1 && data.isLoopTaskBy5Dime)
            {
                data.taskDateBy5Dime[data.taskIndexBy5Dime] += 1;
                Debug.Log(data.taskDateBy5Dime[data.taskIndexBy5Dime]);
            }
            else if (index == 2 && data.isLoopTaskBy5Yuan)
            {
                data.taskDateBy5Yuan[data.taskIndexBy5Yuan] += 1;
                Debug.Log(data.taskDateBy5Yuan[data.taskIndexBy5Yuan]);
            }
            else if(index == 3 && data.isLoopTaskBy10Yuan)
            {
                data.taskDateBy10Yuan[data.taskIndexBy10Yuan] += 1;
                Debug.Log(data.taskDateBy10Yuan[data.taskIndexBy10Yuan]);
            }
            
            Singleton<HB_DataManager>.Instance.SaveByJson();
            UpdateTask();
        }

        //检查提现状态
        private void TakeWithCheck()
        {
            // The 0.5 loop unlocks at a level above 50, 2 loop days, 20 videos and a past 0.5
            // withdrawal. These loop flags are only ever set to true in this class.
            if (Singleton<DataManager>.Instance.data.currentLv > passlv2 && data.loadDayCountBy5Dime >= loadDate1 && data.vedioCount >= vedioCount1 && data.is5Withdraw)
            {
                data.isLoopTaskBy5Dime = true;
            }
            
            // The 5 loop needs a level above 100, 7 loop days and 100 videos, with no withdrawal
            // prerequisite.
            if(Singleton<DataManager>.Instance.data.currentLv > passlv3 && data.loadDayCountBy5Yuan >= loadDate2 && data.vedioCount >= vedioCount2)
                data.isLoopTaskBy5Yuan = true;
            
            // The 10 loop needs a level above 300, 15 loop days and 200 videos.
            if(Singleton<DataManager>.Instance.data.currentLv > passlv4 && data.loadDayCountBy10Yuan >= loadDate3 && data.vedioCount >= vedioCount3)
                data.isLoopTaskBy10Yuan = true;
            
            // Before the 0.3 withdrawal, slot 1 is hidden and slot 0 selected. Afterwards, slot 0
            // is hidden and slot 1 shown and selected, so the two are never offered together.
            if (!data.is3Withdraw)
            {
                btnItems[1].gameObject.SetActive(false);
                __BtnGridItem(0);
            }
            else
            {
                btnItems[0].gameObject.SetActive(false);
                btnItems[1].gameObject.SetActive(true);
                __BtnGridItem(1);
            }

            // Re-enables withdrawing, which also ends the disabled state left by a successful
            // payout.
            btnWithdraw.enabled = true;
        }

        /// <summary>
        /// 刷新任务
        /// </summary>
        private void UpdateTask()
        {
            // This default text stays for slots 4 to 6, which no case handles; every other case
            // overwrites it.
            taskTxt1.text = "满足金额条件即可领取";
            taskTxt2.text = string.Empty;
            // Besides writing text, each case may reset day counters or rotate the task index in
            // data, so a refresh also changes saved state.
            switch (_index)
            {
                case 0:
                    // Slot 0 only shows level progress toward passlv1; the rest of its rule lives
                    // in __TiXianTip.
                    taskTxt1.text = "1.通关" + passlv1 + "关(" + (gameData.currentLv - 1) + "/" + passlv1 + ")";
                    break;

                case 1:
                    
                    // After the 0.5 withdrawal, this slot runs a loop. Once 2 loop days and the
                    // current task's goal are both met, both reset to 0 and the index advances,
                    // wrapping from 4 to 0. Rotation happens only when this case is refreshed.
                    if(data.is5Withdraw)
                    {
                        if (data.loadDayCountBy5Dime >= 2 && data.taskDateBy5Dime[data.taskIndexBy5Dime] >= taskTarget1[data.taskIndexBy5Dime])
                        {
                            data.loadDayCountBy5Dime = 0;
                            data.taskDateBy5Dime[data.taskIndexBy5Dime] = 0;
                            data.taskIndexBy5Dime++;
                            if (data.taskIndexBy5Dime > 4)
                            {
                                data.taskIndexBy5Dime = 0;
                            }
                        }
                        
                        taskTxt1.text = "1.再登陆2日（" + data.loadDayCountBy5Dime + "/2)";
                        taskTxt2.text = task1[data.taskIndexBy5Dime] + "(" + data.taskDateBy5Dime[data.taskIndexBy5Dime] +"/" + taskTarget1[data.taskIndexBy5Dime] + ")";
                        break;
                    }
                    else
                    {
                        // Before that withdrawal, the level gate shows first, then the day and
                        // video gates that __TiXianTip also checks.
                        if(gameData.currentLv <= passlv2)
                        {
                            taskTxt1.text = "1.通关" + passlv2 + "关(" + (gameData.currentLv - 1) + "/" + passlv2 + ")";
                        }
                        else
                        {
                            taskTxt1.text = "1.次日登陆（" + data.loadDayCount + "/" + loadDate1 + ")";
                            taskTxt2.text = "2.累计看" + vedioCount1 + "次视频(" + data.vedioCount + "/" + vedioCount1 + ")";
                        }

                        // Keeps the loop day counter at 0 on every refresh until the 0.5
                        // withdrawal, discarding loop days gathered earlier.
                        data.loadDayCountBy5Dime = 0;
                    }
                   
                    break;

                case 2:
                    // The 5 slot shows the level gate first, and its loop day counter is held at 0
                    // while that gate fails.
                    if (gameData.currentLv <= passlv3)
                    {
                        taskTxt1.text = "1.通关" + passlv3 + "关(" + (gameData.currentLv - 1) + "/" + passlv3 + ")";
                        data.loadDayCountBy5Yuan = 0;
                    }
                    else
                    {
                        // This gate reads the overall loadDayCount and vedioCount. Once it is met,
                        // the slot shows a loop that rotates after 3 loop days and the task goal,
                        // as the 0.5 slot does.
                        if (data.loadDayCount >= loadDate2 && data.vedioCount >= vedioCount2)
                        {
                            if (data.loadDayCountBy5Yuan >= 3 &&
                                data.taskDateBy5Yuan[data.taskIndexBy5Yuan] >= taskTarget2[data.taskIndexBy5Yuan])
                            {
                                data.loadDayCountBy5Yuan = 0;
                                data.taskDateBy5Yuan[data.taskIndexBy5Yuan] = 0;
                                data.taskIndexBy5Yuan++;
                                if (data.taskIndexBy5Yuan > 4)
                                {
                                    data.taskIndexBy5Yuan = 0;
                                }
                            }

                            taskTxt1.text = "1.再登陆3日（" + data.loadDayCountBy5Yuan + "/3)";
                            taskTxt2.text = task2[data.taskIndexBy5Yuan] + "(" + data.taskDateBy5Yuan[data.taskIndexBy5Yuan] + "/" +
                                            taskTarget2[data.taskIndexBy5Yuan] + ")";
                            break;
                        }
                        else
                        {
                            taskTxt1.text = "1.登陆7日（" + data.loadDayCount + "/" + loadDate2 + ")";
                            taskTxt2.text = "2.累计看" + vedioCount2 + "次视频(" + data.vedioCount + "/" + vedioCount2 + ")";
                            // Loop days reset while the day or video gate fails.
                            data.loadDayCountBy5Yuan = 0;
                        }
                    }

                    break;

                case 3:
                    // The 10 slot follows the same pattern, with gates of level 300, 15 days and
                    // 200 videos, and rotates after 4 loop days.
                    if (gameData.currentLv <= passlv4)
                    {
                        taskTxt1.text = "1.通关" + passlv4 + "关(" + (gameData.currentLv - 1) + "/" + passlv4 + ")";
                        data.loadDayCountBy10Yuan = 0;
                    }
                    else
                    {
                        if (data.loadDayCount >= loadDate3 && data.vedioCount >= vedioCount3)
                        {
                            if (data.loadDayCountBy10Yuan >= 4 &&
                                data.taskDateBy10Yuan[data.taskIndexBy10Yuan] >= taskTarget3[data.taskIndexBy10Yuan])
                            {
                                data.loadDayCountBy10Yuan = 0;
                                data.taskDateBy10Yuan[data.taskIndexBy10Yuan] = 0;
                                data.taskIndexBy10Yuan++;
                                if (data.taskIndexBy10Yuan > 4)
                                {
                                    data.taskIndexBy10Yuan = 0;
                                }
                            }

                            taskTxt1.text = "1.再登陆4天(" + data.loadDayCountBy10Yuan + "/4)";
                            taskTxt2.text = task3[data.taskIndexBy10Yuan] + "(" + data.taskDateBy10Yuan[data.taskIndexBy10Yuan] + "/" +
                                            taskTarget3[data.taskIndexBy10Yuan] + ")";
                            break;
                        }
                        else
                        {
                            taskTxt1.text = "1.登陆15日（" + data.loadDayCount + "/" + loadDate3 + ")";
                            taskTxt2.text = "2.累计看" + vedioCount3 + "次视频(" + data.vedioCount + "/" + vedioCount3 + ")";
                            data.loadDayCountBy10Yuan = 0;
                        }
                    }

                    break;
            }

            // Saved after every refresh, since any case may have changed counters.
            Singleton<HB_DataManager>.Instance.SaveByJson();
        }

        //提现二级弹窗
        private void __TiXianTip()
        {
            // Disabled first so repeated taps cannot start a second request chain. Every branch
            // that stops before the server re-enables it.
            btnWithdraw.enabled = false;
            
            // Balance is checked before any slot rule, so a short balance always gets the
            // insufficient-funds toast.
            if (data.TotleRedMoney >= money)
            {
                // Amounts below 0.4 mean slot 0 (0.3), which needs a level above 25 and no earlier
                // 0.3 withdrawal. For example, currentLv 26, is3Withdraw false and a balance of
                // 0.5 lead to the WeChat login.
                if(money < 0.4)
                {
                    if (gameData.currentLv > passlv1 && !data.is3Withdraw)
                    {
                        __LoginWeChat();
                    }
                    else
                    {
                        btnWithdraw.enabled = true;
                        LyGames.showToast("不满足条件，要完成条件才能提现");
                        Debug.Log("不满足0.3条件，要完成条件才能提现");
                    }
                }
                else if(money < 5)
                {
                    // Amounts from 0.4 up to 5 mean slot 1 (0.5). It needs a level above 50, no
                    // earlier 0.5 withdrawal, and 2 days and 20 videos by the overall counters.
                    if (gameData.currentLv > passlv2 && !data.is5Withdraw && data.loadDayCount >= loadDate1 && data.vedioCount >= vedioCount1)
                    {
                        __LoginWeChat();
                    }
                    else
                    {
                        btnWithdraw.enabled = true;
                        LyGames.showToast("不满足条件，要完成条件才能提现");
                        Debug.Log("不满足0.5条件，要完成条件才能提现");
                    }
                }
                else
                {
                    // Amounts of 5 or more never reach the login.
                    btnWithdraw.enabled = true;
                    LyGames.showToast("不满足条件，要完成条件才能提现");
                    Debug.Log("不满足>0.5条件，要完成条件才能提现");
                }
            }
            else
            {
                btnWithdraw.enabled = true;
                LyGames.showToast("当前可提现金额不足");
                Debug.Log("当前可提现金额不足");
            }
        }
        
        //进行微信登录
        private void __LoginWeChat()
        {
            if (LyAccount.isSupportLogin("wx"))
            {
                // Inside these lambdas, data is the callback argument, which hides the HB_JsonData
                // field of the same name.
                OnLoginSuccessListener successCallbackFun = new OnLoginSuccessListener((data) =>
                {
                    // Only the string openId goes on to the server; the int copy stays 0 when the
                    // id is not numeric.
                    int.TryParse(data.openId, out m_intMyOpenId);
                    __UsedOpenId2Server(data.openId);
                });
                OnLoginFailListener failCallbackFun = new OnLoginFailListener((data) =>
                {
                    // A failed login ends the chain, so the button is released here.
                    btnWithdraw.enabled = true;
                    LyGames.showToast("登录微信失败:" + data);
                });
                LyAccount.login("wx", successCallbackFun, failCallbackFun);
            }
            else
            {
                btnWithdraw.enabled = true;
                LyGames.showToast("本机不支持登录微信");
            }
        }
        
        //用 OpenId 获取 UserId
        private void __UsedOpenId2Server(string openId)
        {
            // Exchanges the openId for a server account. Only a reply with code 0 and no
            // total_amount above 80 continues to the payout.
            WeChatNetwork.WeChatSingleton.Instance.WeChatLogin(openId,
                (WeChatNetwork.WeChatStruct info) =>
                {
                    if (info != null)
                    {
                        // The total_amount limit is checked before code, so it stops the chain
                        // even on a success code.
                        if (info.data != null && info.data.total_amount > 80)
                        {
                            LyGames.showToast("提现超过总额");
                            btnWithdraw.enabled = true;
                            return;
                        }
                        if (info.code == 0)
                        {
                            //登录成功后获取用户UserId,开始提现
                            __ServerTakeBonus(int.Parse(info.data.user_id));
                        }
                        else
                        {
                            // A nonzero code releases the button without a toast.
                            btnWithdraw.enabled = true;
                        }
                    }
                    else
                    {
                        btnWithdraw.enabled = true;
                        LyGames.showToast("登录返回无数据");
                    }
                });
        }

        //服务器发送提现请求
        private void __ServerTakeBonus(int userId)
        {
            // Converts yuan to the integer amount sent to the server by multiplying by 100 and
            // dropping any fraction, so 0.5 becomes 50.
            int totalAmount = (int) (money * 100);
            WeChatNetwork.WeChatSingleton.Instance.WeChatTakeBonus(userId, totalAmount, true,  (WeChatNetwork.WeChatStruct info) =>
            {
                // The null-conditional access lets this log run even when info is null.
                Debug.Log("服务器登录返回：" + info?.code + "  Msg:" + info?.msg);
                if (info != null && info.code == 0)
                {
                    LyGames.showToast("提现成功");
                    // On success, the local balance drops by the same money, and the flag is
                    // chosen by the 0.4 cutoff used in __TiXianTip.
                    data.TotleRedMoney -= money;

                    if(money < 0.4)
                    {
                        data.is3Withdraw = true;
                    }else
                    {
                        data.is5Withdraw = true;
                    }

                    // The label is touched only if it still exists when the reply arrives.
                    if (txtAllMoney != null)
                    {
                        txtAllMoney.text = data.TotleRedMoney.ToString("f2") + "元";
                    }
                    
                    // Saved before TakeWithCheck, which then swaps the visible small slot,
                    // reselects and re-enables withdrawing. After a 0.3 payout, it shows and
                    // selects the 0.5 slot.
                    Singleton<HB_DataManager>.Instance.SaveByJson();
                    TakeWithCheck();
                }
                else
                {
                    // A null reply and a nonzero code both release the button.
                    LyGames.showToast("提现失败");
                    btnWithdraw.enabled = true;
                }
            });
        }
        /// <summary>
        /// Reverses the pause and the input block from _OnInit before hiding the panel.
        /// </summary>
        private void __BtnClose()
        {
            Time.timeScale = 1;
            MonoSingleton<BSKPlayerCtrl>.Instance.isCanPlay = true;
            UIManager.Instance.HidePanel<PanelWithdraw_New>();
        }

        protected override void _RemoveAtAll() { }
    }
}
