/*
 * Starts one endless back-and-forth motion at Start according to moveType: a linear move by Value
 * or a rotation swinging around the start pose. No starts nothing. Each coroutine builds a
 * reusable tween once, then replays it backward and forward on waits of Time seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MoveCtrl : MonoBehaviour {
    public MoveType moveType;
    public float Time = 2;
    public Vector3 Value;
    // Use this for initialization
    void Start()
    {
        switch (moveType)
        {
            case MoveType.Move:
                StartCoroutine("Move");
                break;
            case MoveType.RotateZ:
                StartCoroutine("RotateZAxis");
                break;
            case MoveType.No:
                break;
            default:
                break;
        }
    }

    IEnumerator Move()
    {
        Tweener tw=null;
        while (true)
        {
            if (tw == null)
            {
                // SetAutoKill(false) keeps the tween alive for replay. The first cycle reverses
                // itself through OnComplete, so the wait is 2×Time.
                tw = transform.DOBlendableMoveBy(Value, Time, false).SetAutoKill(false).SetEase(Ease.Linear);
                tw.OnComplete(()=> { tw.PlayBackwards(); });
                yield return new WaitForSeconds(Time*2);
            }
            else
            {
                tw.PlayForward();
                yield return new WaitForSeconds(Time);
                tw.PlayBackwards();
                yield return new WaitForSeconds(Time);
            }
        }
      
    }
    IEnumerator RotateZAxis()
    {
        Tweener tw = null;
        while (true)
        {
            if (tw == null)
            {
                // tw is assigned in a callback, so it stays null until the first rotation ends.
                // For example, Time 2 gives 1 s to reach Value and 2 s to swing to -Value, and the
                // 3 s wait covers both.
                transform.DORotate(Value, Time/2, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(()=> {
                     tw = transform.DORotate(-Value, Time, RotateMode.Fast).SetAutoKill(false).SetEase(Ease.Linear);
                });
          
                yield return new WaitForSeconds(Time / 2*3);
            }
            else
            {
                tw.PlayBackwards();
                yield return new WaitForSeconds(Time);
                tw.PlayForward();
                yield return new WaitForSeconds(Time);
            }
        }
    }
}
