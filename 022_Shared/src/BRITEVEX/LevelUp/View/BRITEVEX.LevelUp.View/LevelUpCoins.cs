/*
 * Binds the shared coins scene resource to a UI control class whose constructor only passes the
 * root node and content manager to its base.
 */
namespace BRITEVEX.LevelUp.View
{
    using ContentSystem.Scenes;
    using Evtero.Content;
    using Evtero.Scene.V3;

    using SYDENOR.Common.UI;
    
    [SceneResource("Coins/sceneLevelUpCoins.object", ScreenConstructor.SharedCM, SceneVersion.V1)]
    public class LevelUpCoins : UIControlV3
    {
        
        public LevelUpCoins(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }
    }
}
