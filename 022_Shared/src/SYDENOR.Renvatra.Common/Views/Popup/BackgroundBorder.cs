/*
 * Scene-backed controls for the scroll bar. The base slider exposes the renderer of the first
 * SpriteNode in its scene, and the base slider container exposes that first SpriteNode itself.
 * Both properties search the scene on every read and throw if it contains no SpriteNode. Slider
 * and SliderContainer bind these bases to their scene resource files in the shared content
 * manager.
 */
using System.Linq;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Nodes3D;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.CommonViews.Scroll
{
    public class BaseSlider : UIControlV3
    {
        public BaseSlider(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }

        /// <summary>
        /// CreateSliderForScroll passes this renderer to the scroll bar as the thumb graphic.
        /// </summary>
        public Evtero.Renderers.AbstractSpriteRenderer Sprite
        {
            get { return _sceneObject.FindByType<SpriteNode>().First().SpriteRenderer; }
        }
    }

    [SceneResource("Popups/sceneScrollBarSlider.object", ScreenConstructor.SharedCM)]
    public class Slider : BaseSlider
    {
        public Slider(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }
    }

    public class BaseSliderContainer : UIControlV3
    {
        public BaseSliderContainer(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }

        /// <summary>
        /// CreateSliderForScroll sets this node's size and tiling.
        /// </summary>
        public SpriteNode SpriteNode
        {
            get { return _sceneObject.FindByType<SpriteNode>().First(); }
        }
    }

    [SceneResource("Popups/sceneScrollBarBg.object", ScreenConstructor.SharedCM)]
    public class SliderContainer : BaseSliderContainer
    {
        public SliderContainer(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }
    }
}
