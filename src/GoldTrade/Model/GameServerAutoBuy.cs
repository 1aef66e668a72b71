namespace Model
{
    public class GameServerAutoBuy
    {
        public int Flag { get; set; }
    }
}
