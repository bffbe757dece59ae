/// <summary>
/// 进球目标类型
/// </summary>
public enum GoalType
{
    LeiJi,
    ShunXu,
    JinShu,
}

/// <summary>
/// 动画移动类型
/// </summary>
public enum MoveType
{
    /// <summary>
    /// No is declared first, so it is the value (0) of any MoveType left unset.
    /// </summary>
    No,
    Move,
    RotateZ,
}

/// <summary>
/// 提现任务类型
/// </summary>
public enum TaskDateType
{
    /// <summary>
    /// Members take the values 0 to 4 in declared order.
    /// </summary>
    passLv,
    boxLottery,
    lottery,
    onLineTime,
    goalCount,
}

/// <summary>
/// 轴向
/// </summary>
public enum Zhou
{
    x,
    y,
    z,
}
