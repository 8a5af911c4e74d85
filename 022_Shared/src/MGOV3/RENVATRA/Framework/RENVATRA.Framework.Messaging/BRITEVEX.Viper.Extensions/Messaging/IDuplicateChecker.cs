/*
 * Tracks message ids so that repeated messages can be recognized.
 */
namespace BRITEVEX.Viper.Extensions.Messaging
{
    public interface IDuplicateChecker
    {
        bool IsDuplicate(string messageId);

        void AddId(string messageId);

        void RemoveId(string messageId);
    }
}
