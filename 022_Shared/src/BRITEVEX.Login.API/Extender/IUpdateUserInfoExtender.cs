using SYDENOR.Common.Utils.TaskResultNode;

namespace BRITEVEX.Login.API.Extender
{
    /// <summary>
    /// The loading node that sends the social network profile of the logged-in user (name, place, friends, page like,
    /// email, gender) to the server's user info once the user info is loaded (UpdateUserInfoExtender); the loading
    /// resolves it by this name (LoadExtendersModule) and runs it as any other node of the load graph.
    /// </summary>
    public interface IUpdateUserInfoExtender : ITaskResultNode
    {
    }
}
