/*
 * Stateless helpers used by the response providers: transposing reel grids, expanding a grid into
 * per-position icon records, and mapping win-type codes to WinType. Among the numeric codes, 103
 * outranks 102, which outranks 101.
 */
namespace BRITEVEX.Machines.Networking.Providers
{
    using System;
    using System.Collections.Generic;

    using BRITEVEX.Machines.Networking.Model;

    using BRITEVEX.Shared.API.Model;

    internal static class ProviderHelper
    {
        #region Public Methods and Operators

        /// <summary>
        /// Transposes a jagged array; the row count comes from reels[0], so at least one reel is
        /// required and every reel must be at least that long. A 5x3 input yields 3 lists of 5.
        /// </summary>
        public static List<List<int>> FlipReels( int [] [] reels )
        {
            var res = new List<List<int>>();

            for( var i = 0; i < reels[ 0 ].Length; i++ )
            {
                res.Add( new List<int>() );

                for( var j = 0; j < reels.Length; j++ )
                {
                    res[ i ].Add( reels[ j ][ i ] );
                }
            }

            return res;
        }


        public static IReadOnlyList<BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons.ReelLinePositionIconInfo> ConvertViewReels( List<List<int>> viewReels, int gameFieldId )
        {
            var res = new List<BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons.ReelLinePositionIconInfo>();

            for( var reel = 0; reel < viewReels.Count; reel++ )
            {
                for( var line = 0; line < viewReels[ reel ].Count; line++ )
                {
                    res.Add( new BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons.ReelLinePositionIconInfo( reel, line, reel + line * viewReels.Count, viewReels[ reel ][ line ], gameFieldId ) );
                }
            }

            return res;
        }

        public static WinType GetWinType( string winType )
        {
            switch( winType )
            {
                case "BIGWIN":
                    return WinType.BigWin;
                case "BIGWIN_AND_DUST":
                    return WinType.BigWinAndDust;
                case "MEGA_WIN":
                    return WinType.MegaWin;
                // Null and any unlisted string fall to Normal.
                default:
                    return WinType.Normal;
            }
        }

        public static WinType GetWinType( int [] winTypes )
        {
            // A missing list means no special win.
            if( winTypes == null )
            {
                return WinType.Normal;
            }

            // Checked from highest to lowest, so [101, 103] returns MegaWin.
            if( Array.IndexOf( winTypes, 103 ) >= 0 )
            {
                return WinType.MegaWin;
            }

            if( Array.IndexOf( winTypes, 102 ) >= 0 )
            {
                return WinType.BigWinAndDust;
            }

            if( Array.IndexOf( winTypes, 101 ) >= 0 )
            {
                return WinType.BigWin;
            }

            return WinType.Normal;
        }

        #endregion
    }
}
