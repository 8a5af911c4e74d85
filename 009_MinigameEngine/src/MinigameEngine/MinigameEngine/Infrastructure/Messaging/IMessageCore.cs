/*
 * Declares the core contract that round and next-round messages both extend.
 */
namespace MinigameEngine.Infrastructure.Messaging
{
    public interface IMessageCore
    {
        bool IsRestore { get; set; }

        MessageResult Result { get; set; }
        /// <summary>
        /// Read-only, unlike the settable restore flag and result.
        /// </summary>
        bool Force{ get; }
    }
}
