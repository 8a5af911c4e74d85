namespace BRITEVEX.Viper.Extensions.Messaging
{
    // Keeps the ids of the messages handled, so a message delivered again is known (a failed handling takes its id back).
    public interface IDuplicateChecker
    {
        bool IsDuplicate(string messageId);

        void AddId(string messageId);

        void RemoveId(string messageId);
    }
}
