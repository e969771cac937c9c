/// <summary>
/// The enemy states; Screen prints each enemy's current one.
/// </summary>
public enum EnemyState
{
    Idle,
    Wander,
    Follow,
    Attack,
    Die
};
