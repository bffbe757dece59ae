/*
 * Declares a stop-or-running game state and the current track orientation.
 */
using UnityEngine;
using DG.Tweening;

namespace proParkingTycoon
{
    public enum GameState
    {
        Stop,//停止
        Runtime,//运行
    }
    
    //当前轨道朝向
    public enum Faceing
    {
        upLow,//上下
        leftRight,//左右
    }
}
