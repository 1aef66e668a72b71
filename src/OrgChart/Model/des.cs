namespace Model
{
    /// <summary>What NonSearch does with an entity: insert it (增加) or update it by id (修改).</summary>
    public enum des
    {
        增加,
        修改
    }
}
