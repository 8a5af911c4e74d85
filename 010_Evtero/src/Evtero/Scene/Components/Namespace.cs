// Evtero's scene content readers (ContentV2: SceneObjectReader, SceneResourceReader, ContentManagerWraper) import this
// namespace (another engine version's name) but use none of its types; declared for the using directive.
namespace Evtero.Scene.Components
{
}
