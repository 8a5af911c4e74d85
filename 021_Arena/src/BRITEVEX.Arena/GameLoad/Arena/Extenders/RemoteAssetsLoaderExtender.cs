/*
 * Publishes an empty marker object under "RemoteAssetsLoaded" as soon as it runs, with no loading
 * work of its own.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;


namespace BRITEVEX.Arena.Load.Extenders
{
    public class RemoteAssetsLoaderExtender : TaskResultNodeBase
    {        
        

        public RemoteAssetsLoaderExtender()          
        {

        }

        public override async Task Execute()
        {            
            SetResult("RemoteAssetsLoaded", new object());
        }
    }
}
