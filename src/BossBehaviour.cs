using UnityEngine;

/// <summary>
/// The boss of the boss stage: pets' attacks take its hit points; at 0 it is dead.
/// </summary>
public class BossBehaviour : MonoBehaviour
{
    public enum eBossState
    {
        Fight,
        Death,
    }

    public eBossState State = eBossState.Fight;
    public int hp = 5;

    public void Hurt(int damage)
    {
        hp -= damage;
        if (hp <= 0)
            State = eBossState.Death;
    }

    public void RemoveBoss(PlayerBehaviour pb)
    {
        pb.FightingBoss = null;
        Destroy(gameObject);
    }
}
