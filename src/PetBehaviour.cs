using UnityEngine;

/// <summary>
/// A pet that follows its owner at an offset, attacks the boss the owner fights, and may revive
/// the owner once.
/// </summary>
public class PetBehaviour : MonoBehaviour
{
    public bool canRevive = false;     //Pet表的canRevive
    private bool revived = false;
    private PlayerBehaviour owner = null;
    private Vector3 offset = Vector3.zero;

    void Update()
    {
        if (owner != null)
            transform.position = owner.transform.position + offset;
    }

    public void SetFollow(PlayerBehaviour owner, Vector3 offset, float rotate)
    {
        this.owner = owner;
        this.offset = offset;
        transform.position = owner.transform.position + offset;
    }

    public void Attack(PlayerBehaviour pb)
    {
        pb.FightingBoss.Hurt(1);
    }

    /// <summary>
    /// True the first time it is asked, for a pet whose data says it can revive.
    /// </summary>
    public bool isCanRevive()
    {
        if (!canRevive || revived)
            return false;
        revived = true;
        return true;
    }
}
