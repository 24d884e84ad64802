namespace VkApi.DataTypes
{
    /// <summary>
    /// The count field is stored apart from the vote array, so nothing keeps them equal.
    /// </summary>
    public class Votes
    {
        public int count;
        public Vote[] vote;
    }
}
