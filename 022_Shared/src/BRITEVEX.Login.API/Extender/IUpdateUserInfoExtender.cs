/*
 * Marker interface that adds no members to ITaskResultNode.
 */
using SYDENOR.Common.Utils.TaskResultNode;

namespace BRITEVEX.Login.API.Extender
{
    public interface IUpdateUserInfoExtender : ITaskResultNode
    {
    }
}
