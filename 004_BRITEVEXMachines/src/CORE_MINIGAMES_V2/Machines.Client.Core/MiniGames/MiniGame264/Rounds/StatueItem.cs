/*
 * Wraps a selectable scene object whose win, dim and static states are picked by the Type that
 * SetValues stores, so SetValues should run before those calls. A Type of -1 falls back to the
 * suffix 3.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame264.Rounds
{
  public class StatueItem : SelectionItem
  {
    public int Type { get; private set; }
    public SceneObject GhostHolder { get; private set; }

    public StatueItem( SceneObject item, SceneObject ghostHolder ) : base( item )
    {
      GhostHolder = ghostHolder;
    }

    public Task Win()
    {
      return Item.ToStateAsync( GetState( "win_{0}" ) );
    }

    public Task Dim()
    {
      return Item.ToStateAsync( GetState( "dim_{0}" ) );
    }
    
    public void Static()
    {
      Item.ToState( GetState( "static_{0}" ) );
    }

    public void SetValues( long value, int type )
    {
      Item.ChangeText( value );
      Type = type;
    }

    string GetState( string pattern )
    {
      // For example, Type 2 with "win_{0}" gives "win_2", and Type -1 gives "win_3".
      return string.Format( pattern, Type == -1 ? 3 : Type );
    }
  }
}
