/*
 * Registers two polyline sheets for loading. On initialization it builds a NoWinLinesLineModel
 * from them and stores it in GameEnvironment.LineModel. Load must have run before OnInitialize,
 * because the model is built by fetching those same file names from ResourceManager.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;
using Evtero.Scene;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.NoWinLinesSlot.Components
{
    public class NoWinLinesLineModelComponent : LineModelComponent
    {
       public override void Load(IResourceBuilder resourceBuilder)
       {
          resourceBuilder.Build<PolylineSheet>("colorSheet.json");
          resourceBuilder.Build<PolylineSheet>("symbolsBounds.json");
       }

       protected override void OnInitialize()
       {
          SceneObject rootSceneObject = GameEnvironment.RootScene;

          var lineObject = rootSceneObject.FindById<SceneObject>(new FastString("line_width"));

          var width = 8;
          if (lineObject != null && lineObject.Model.Size.Width != 0)
          {
             width = lineObject.Model.Size.Width;
          }

          // The bounds sheet comes first and the colour sheet second, matching the model
          // constructor. The empty list excludes no icon from the colour data.
          GameEnvironment.LineModel = new NoWinLinesLineModel(ResourceManager.Get<PolylineSheet>("symbolsBounds.json"),
                                                              ResourceManager.Get<PolylineSheet>("colorSheet.json"),
                                                              width, new List<int>(0));
       }
    }
}
