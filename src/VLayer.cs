/// <summary>
/// Physics layers: the player on 9, level objects on 10.
/// </summary>
public enum VLayer
{
    player = 9,
    npc = 10,
}
