// Namespaces of the engine's extension and utility families that callers import (with `using`) but from
// which none of the built code takes a type yet. They are declared so those imports resolve; their types
// are added beside this file as callers need them.
namespace Evtero.Common { }
namespace Evtero.Common.Animation { }
namespace Evtero.Common.Extensions { }
namespace Evtero.Flash.Core { }
namespace Evtero.Logging { }
namespace Evtero.Serialization { }
namespace Evtero.Extensions { }
namespace Evtero.EntitiesV2 { }
namespace Evtero.JSON.Legacy { }
namespace Evtero.Space { }
namespace Evtero.Parallels { }
namespace Evtero.Components.Extensions.Nodes { }
namespace Evtero.Scene.Sound { }
namespace Evtero.Actions.Interval.Periodic { }
namespace Evtero.Rendering.Text { }
namespace Evtero.XMath { }
namespace Evtero.MVC.Events { }
namespace Evtero.Utils.Logging { }
namespace Evtero.Utils.Param { }
namespace Evtero.Utils.FramePulsates { }
namespace Evtero.Utils.Extensions.FuncAction { }
namespace Evtero.Src.Utils.PLib { }
namespace Evtero.Src.Utils.Diagnostics.Assertions { }
namespace Evtero.Ext.Actions { }
namespace Evtero.Ext.BezierInterpolations { }
namespace Evtero.Ext.Components { }
namespace Evtero.Ext.Contracts { }
namespace Evtero.Ext.Extensions { }
namespace Evtero.Ext.Layouts.V3 { }
namespace Evtero.Ext.Legacy { }
namespace Evtero.Ext.Localization { }
namespace Evtero.Ext.Scene.Animation { }
namespace Evtero.Ext.Scene.Transition { }
namespace Evtero.Reactions { }
namespace Evtero.Ext.Tasks.ForwardDeclarations { }
namespace Evtero.Localization { }
namespace Evtero.Timing { }
namespace Evtero.Visual { }
namespace Evtero.Tools { }
namespace Evtero.Tools.Collections { }
namespace Evtero.Tools.AutofacExtensions { }
namespace Evtero.Disposables { }
namespace Evtero.Scene.V3.Common { }

// MiniGame30's MagicCarpetRound and MiniGame25's LobbyRound import these (nothing of them used).
namespace Evtero.Actions.Basic { }
namespace Evtero.SceneV2.Builders { }

// VideoSpriteSceneObject imports this (another version's home of PropertyMap/ReflectComponent; nothing of it used).
namespace Evtero.Scene.Reflection { }
