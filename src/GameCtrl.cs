/*
 * Drives each level. LoadLV destroys the previous court and level, spawns a random court and five
 * pooled balls, then after a 0.1 s Invoke builds the level and picks the goal mode from the
 * RingCtrl Index inside it. Each RingCtrl adds itself to lankuangs from its Start and reads the
 * balls list for its cloth colliders. IsPlaying becomes true only once the level objects are in
 * place.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using proParkingTycoon;
public class GameCtrl : MonoSingleton<GameCtrl> {
    public int CurrentLv;
    public List<GameObject> balls = new List<GameObject>();
    public List<GameObject> lankuangs = new List<GameObject>();
    public bool IsPlaying;
    public GameObject LvObj;
    public GameObject CourtObj;
    public GoalType goalType;
    public int CurrentGoal;
    public int MaxPassCount;
    public int CurrentGoldGoal;
    public int MaxPassGoldCount;
    //顺序挑战索引，最大索引。
    public int BallIndex = 1;
    public int MaxIndex = 1;
    GameData data;
    public bool isCamearMove;
    void Start () {
        data = DataManager.Instance.data;
        LoadLV();
    }
    public void LoadLV()
    {
        if (LvObj)
        {
            Destroy(LvObj);
        }
        if (CourtObj)
        {
            Destroy(CourtObj);
        }
        // Integer Random.Range excludes the upper bound, so the court index is 1 to 5.
        int index = Random.Range(1, 6);
        //加载球场
        CourtObj = Instantiate(ResManager.Instance.LoadCourt(index));
        //重置篮球
        ResetBalls();
        // Destroy completes at the end of the frame, so the delay lets the old level disappear
        // before LoadLvObj searches by tag.
        Invoke("LoadLvObj", 0.1f);
    }
    public void LoadLvObj()
    {
        // Cleared before instantiation so the new rings' Start calls refill it with this level's
        // rings only.
        lankuangs.Clear();
        ///加载关卡数据
        CurrentLv = data.currentLv;
        // Past level 64, a random level from 30 to 64 is replayed, while data.currentLv keeps
        // counting.
        if(CurrentLv>64)
        {
            CurrentLv = Random.Range(30, 65);
        }
        LvObj = Instantiate(ResManager.Instance.LoadLv(CurrentLv));
        //如果有Fire球框
        if (GameObject.FindGameObjectWithTag("Fire"))
        {
            for (int i = 0; i < balls.Count; i++)
            {
                balls[i].GetComponent<MeshRenderer>().material = ResManager.Instance.LoadBallMateril(1);
                balls[i].GetComponent<BSKBall>().Info();
            }
        }
        //消除目标任务
        if (LvObj.GetComponentInChildren<RingCtrl>().Index==0)
        {
            // For example, level 25 gives 25/10+1 = 3 passes, capped at 6 from level 50.
            MaxPassCount = (data.currentLv / 10) + 1;

            if (MaxPassCount > 6)
            {
                MaxPassCount = 6;
            }

            goalType = GoalType.LeiJi;
            CurrentGoal = 0;
        }else if (LvObj.GetComponentInChildren<RingCtrl>().Index==-1)
        {
            goalType = GoalType.JinShu;
            // For example, level 45 gives 45/20+1 = 3, the cap, reached from level 40.
            MaxPassGoldCount = (data.currentLv / 20) + 1;

            if (MaxPassGoldCount > 3)
            {
                MaxPassGoldCount = 3;
            }

            CurrentGoal = 0;
            CurrentGoldGoal = 0;
        }
        else
        {
            goalType = GoalType.ShunXu;
            // BallIndex starts at 0, so ring Index 1 is the first target (ChangeArrows lights
            // BallIndex+1), and MaxIndex becomes the highest ring index.
            BallIndex = 0;
            MaxIndex = 1;
            rings = GameObject.FindGameObjectsWithTag("ring");
            for (int i = 0; i < rings.Length; i++)
            {
                if (rings[i].GetComponent<RingCtrl>().Index>MaxIndex)
                {
                    MaxIndex = rings[i].GetComponent<RingCtrl>().Index;
                }
            }
        }
        // The UI refreshes only when the game panel exists.
        if (UIManager.Instance.GetPanel<PanelGame>() != null)
            UIManager.Instance.GetPanel<PanelGame>().UpdateUI();
        IsPlaying = true;
    }
   public GameObject[] rings;
    public void ResetBalls()
    {
        // Live balls are made kinematic before returning to the pool, and destroyed entries are
        // skipped.
        foreach (GameObject item in balls)
        {
            if (item)
            {
                item.GetComponent<Rigidbody>().isKinematic = true;
                PathologicalGames.PoolManager.Pools["ObjPool"].Despawn(item.transform);
            }
        }
        balls.Clear();
        // One material, index 1 to 3, is shared by all five balls.
        int ballMaterilIndex = Random.Range(1, 4);
        //重置5个
        for (int i = 0; i < 5 ; i++)
        {
            GameObject go =  PathologicalGames.PoolManager.Pools["ObjPool"].Spawn("Ball_1").gameObject;
            go.GetComponent<MeshRenderer>().material = ResManager.Instance.LoadBallMateril(ballMaterilIndex);
            go.GetComponent<BSKBall>().Info();
            // Three balls form a front row at x -1, 0 and 1, and two sit behind and higher at x
            // -0.5 and 0.5.
            if (i < 3)
            {
                go.transform.position = new Vector3(-1f + 1 * i, 0.7f, -0.4f);
            }
            else if (i >= 3 && i < 5)
            {
                go.transform.position = new Vector3(-0.5f + 1 * (i - 3), 0.9f, 0.46f);
            }
            go.layer = 8;
            go.transform.rotation = GetRandomRotation();
            balls.Add(go);
            // Physics is enabled only after position and rotation are set.
            go.GetComponent<Rigidbody>().isKinematic = false;
        }

    }

    public void AllBallChangeGoldBall()
    {
        foreach (GameObject item in balls)
        {
            item.GetComponent<MeshRenderer>().material = ResManager.Instance.LoadBallMateril(4);
        }
    }


    public Quaternion GetRandomRotation()
    {
       // Integer Random.Range gives whole degrees from 0 to 359 on each axis.
       return new Quaternion() { eulerAngles = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)) };
    }

    protected override void Init()
    {
        
    }

    protected override void UnInit()
    {
        
    }
}
