/// <summary>
/// Counters of one run (GameFlow.OneTurnData); G_RunReadyState makes a new one for every run.
/// </summary>
public class TurnData
{
    public int copperCoins = 0;
    public int silverCoins = 0;
    public int petDebris = 0;
    public int monsters = 0;
    public int meters = 0;
    public int coins = 0;   //本局金币, 结算时存入
    public int score = 0;   //本局得分

    public void AddCoin(int count)
    {
        coins += count;
    }
}
