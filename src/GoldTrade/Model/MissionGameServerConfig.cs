namespace Model
{
    public class MissionGameServerConfig
    {
    }
}
