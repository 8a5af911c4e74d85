/*
 * Maps integer game ids to slot descriptions that are built only when first needed. Each
 * description pairs a set of slot components with the SlotParams those components share. The
 * constructor fills a table of Lazy<SlotData> entries whose factories use the ComponentFactory
 * passed in, and only the wrappers exist until GetSlotData reads an entry's Value. Callers can ask
 * IsSupported first and then call GetSlotData. For an unlisted id, GetSlotData returns one shared
 * default slot when StandMode.On is set and throws NotSupportedException otherwise. Each SlotData
 * builds its component array and its component type list on first access, gives every component
 * its SlotParams, and caches both for later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using SYDENOR.Common;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Info;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots
{
    /// <summary>
    /// Implements ISlotFactory over a table written in code, so the set of supported ids is fixed
    /// once Init has run and never grows. IDisposable is used only to empty that table. Each
    /// factory instance owns its own Lazy entries, so two factories built from the same
    /// ComponentFactory produce separate SlotData objects for the same id, each with its own
    /// components and parameters.
    /// </summary>
    public class SlotFactory : ISlotFactory, IDisposable
    {
        #region Fields

        /// <summary>
        /// Passed to every components constructor in the table and to DefaultSlotComponents. It is
        /// read when a Lazy entry or the stand slot is first built, not when the table is filled.
        /// </summary>
        private readonly ComponentFactory _controllerContext;
        /// <summary>
        /// Keyed by game id. The keys are sparse (for example 4, 5, 6 and 9 are absent), so any id
        /// not listed makes IsSupported return false and sends GetSlotData to its fallback. Each
        /// value runs its factory at most once, on its first Value read.
        /// </summary>
        private Dictionary<int, Lazy<SlotData>> _slots;
        /// <summary>
        /// Built on demand by GetSlotData, but only when stand mode is on and the requested id has
        /// no table entry. Once set, it is reused for every later unknown id, whatever that id is,
        /// for the lifetime of this factory.
        /// </summary>
        private SlotData _standSlot;

        #endregion

        #region Constructors

        /// <summary>
        /// Takes the ComponentFactory that each slot's components are constructed with. The
        /// argument is stored as given, with no check of its own here, and the table is then
        /// filled.
        /// </summary>
        public SlotFactory(ComponentFactory controllerContext)
        {
            // The table's lambdas read this field when an entry is first evaluated, not when Init
            // runs, so every entry and the stand slot receive the value stored here.
            _controllerContext = controllerContext;
            // Fills the table only. No SlotData, components object or SlotParams is constructed
            // while the factory itself is being constructed, so that cost is paid per id on first
            // use.
            Init();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces _slots with a fresh dictionary and is called only from the constructor. The
        /// collection initializer calls Add for each entry, so a repeated key would throw
        /// ArgumentException here and the factory would fail to construct. Argument shapes vary
        /// between entries. Id 330 passes new []{2}.Concat(Enumerable.Range(12, 10)), which yields
        /// 2 followed by 12 through 21. Ids 314 and 340 pass a List&lt;int&gt; in the fourth
        /// position, so those parameters take more than arrays. The new int[1] used by ids 304, 308
        /// and 322 is a one-element array holding 0.
        /// </summary>
        private void Init()
        {
            // Each entry pairs one components class with a SlotParams built from literal
            // arguments. The most common argument list is (3, 5, new []{2}, null, null, null,
            // false, null, null, 0, 1). Entries differ from it in the leading pair (such as 4, 5
            // or 7, 6), in extra values in the arrays, in LongIcon arrays in the fifth position or
            // Symbol arrays in the sixth, in true in the seventh (only ids 38 and 46), or in a
            // final 3 or 4 instead of 1. Each lambda creates new objects, so no two entries share
            // components or parameters.
            _slots = new Dictionary<int, Lazy<SlotData>>
            {
                {1, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents1(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {2, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents2(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {3, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents3(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {7, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents7(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {8, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents8(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {10, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents10(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {11, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents11(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {12, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents12(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {14, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents14(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {15, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents15(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {17, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents17(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {18, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents18(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {19, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents19(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {20, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents20(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {21, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents21(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {22, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents22(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {23, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents23(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {25, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents25(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {26, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents26(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {27, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponent27(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {28, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents28(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {29, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents29(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {30, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents30(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {31, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents31(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {32, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents32(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {33, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents33(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {34, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents34(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 3)))},
                {35, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents35(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {36, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents36(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {37, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents37(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 3)))},
                {38, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents38(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, true, null, null, 0, 1)))},
                {39, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents39(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {40, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents40(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {41, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents41(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {42, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents42(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {43, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents43(_controllerContext),
                        new SlotParams(3, 5, new []{2}, new []{1}, null, null, false, null, null, 0, 1)))},
                {44, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents44(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {45, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents45(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 3)))},
                {46, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents46(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, true, null, null, 0, 1)))},
                {47, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents47(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 3)))},
                {48, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents48(_controllerContext),
                        new SlotParams(3, 5, null, null, null, null, false, null, null, 0, 1)))},

                {49, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents49(_controllerContext),
                        new SlotParams(3, 5, new []{3}, null, null, null, false, null, null, 0, 1)))},
                {50, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents50(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 3)))},

                {254, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents254(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {255, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents255(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 3)))},
                {256, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents256(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {261, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents261(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {262, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents262(_controllerContext),
                        new SlotParams(3, 5, new []{2}, new []{1}, null, null, false, null, null, 0, 1)))},
                {263, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents263(_controllerContext),
                        new SlotParams(3, 5, new []{2}, new []{5}, null, null, false, null, null, 0, 1)))},
                {264, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents264(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {265, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents265(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {268, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents268(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {269, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents269(_controllerContext),
                        new SlotParams(3, 5, new []{2}, new []{1, 3}, null, null, false, null, null, 0, 1)))},
                {270, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents270(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 3)))},
                {274, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents274(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {275, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents275(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {276, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents276(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {277, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents277(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {278, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents278(_controllerContext),
                        new SlotParams(4, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {279, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents279(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {282, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents282(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {283, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents283(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {284, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents284(_controllerContext),
                        new SlotParams(3, 5, new []{2, 12}, null, null, null, false, null, null, 0, 1)))},

                {288, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents288(_controllerContext),
                        new SlotParams(4, 5, new []{2, 14, 15}, new []{1, 16}, null, null, false, null, null, 0, 1)))},
                {289, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents289(_controllerContext),
                        new SlotParams(4, 5, new[] {2, 14, 15, 16, 17}, null, null, null, false, null, null, 0, 1)))},
                {290, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents290(_controllerContext),
                        new SlotParams(4, 5, new[] {2, 13, 17, 14, 18, 15, 19, 16, 20}, null, 
                            new[]
                            {
                                new LongIcon(3, 4), new LongIcon(13, 4), new LongIcon(17, 4), 
                                new LongIcon(4, 4), new LongIcon(14, 4), new LongIcon(18, 4), 
                                new LongIcon(5, 4), new LongIcon(15, 4), new LongIcon(19, 4), 
                                new LongIcon(6, 4), new LongIcon(16, 4), new LongIcon(20, 4)
                            }, null, false, null, null, 0, 1)))},

                {291, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents291(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {292, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents292(_controllerContext),
                        new SlotParams(3, 5, null, null, null, null, false, null, null, 0, 1)))},
                {293, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents293(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {295, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents295(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {296, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents296(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null,
                            new[]
                            {
                                new LongIcon(5, 2), new LongIcon(6, 2),
                                new LongIcon(7, 2), new LongIcon(8, 2), new LongIcon(9, 2)
                            }, null, false, null, null, 0, 1)))},
                {297, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents297(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {298, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents298(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {299, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents299(_controllerContext),
                        new SlotParams(3, 5, new [] {2, 13}, null, 
                            new []
                            {
                                new LongIcon(13, 3), new LongIcon(14, 3)
                            }, null, false, null, null, 0, 1)))},
                {300, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents300(_controllerContext),
                        new SlotParams(3, 5, new [] {2, 12}, null, null, null, false, null,
                            new [] {12, 13, 14, 15, 16, 17},
                            10, 1)))},
                {301, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents301(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {302, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents302(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {303, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents303(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {304, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents304(_controllerContext),
                        new SlotParams(4, 5, new []{2, 13}, new int[1], null, null, false, null, null, 0, 1)))},
                {305, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents305(_controllerContext),
                        new SlotParams(4, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {306, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents306(_controllerContext),
                        new SlotParams(4, 5, new [] {2}, new []{1, 13},
                            new [] {new LongIcon(2, 3)}, null, false, null, null, 0, 1)))},
                {307, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents307(_controllerContext),
                        new SlotParams(4, 5, new [] {2, 13, 14, 15, 16}, null,
                            new []
                            {
                                new LongIcon(2, 3), new LongIcon(3, 3), new LongIcon(4, 3), 
                                new LongIcon(13, 3), new LongIcon(14, 3)
                            }, null, false, null, null, 0, 1)))},
                {308, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents308(_controllerContext),
                        new SlotParams(3, 5, new [] {2, 17}, new int[1], null, null, false, null,
                            new [] {13, 14, 15, 16, 17},
                            10, 1)))},
                {309, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents309(_controllerContext),
                        new SlotParams(3, 5, new []{2, 15, 16, 17, 18}, new []{1}, null, null, false, null, null, 0, 3)))},
                {310, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents310(_controllerContext),
                        new SlotParams(3, 5, new []{2, 3, 4, 14, 15, 16}, null, null, null, false, null, null, 0, 1)))},
                {311, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents311(_controllerContext),
                        new SlotParams(4, 5, new []{2}, new []{1, 13}, null, null, false, null, null, 0, 1)))},
                {312, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents312(_controllerContext),
                        new SlotParams(4, 6, new [] {2, 13}, null, null, 
                            new []
                            {
                                new Symbol(13, 2, 2), new Symbol(13, 3, 3), new Symbol(13, 4, 4),
                                new Symbol(14, 2, 2), new Symbol(14, 3, 3), new Symbol(14, 4, 4),
                                new Symbol(15, 2, 2), new Symbol(15, 3, 3), new Symbol(15, 4, 4),
                                new Symbol(16, 2, 2), new Symbol(16, 3, 3), new Symbol(16, 4, 4),
                                new Symbol(17, 2, 2), new Symbol(17, 3, 3), new Symbol(17, 4, 4)
                            }, false, null, null, 0, 1)))},
                {313, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents313(_controllerContext),
                        new SlotParams(4, 5, new [] {2, 13, 17, 14, 18, 15, 19, 16, 20, 29, 30, 31, 32}, null, 
                            new[]
                            {
                                new LongIcon(3, 4), new LongIcon(13, 4), new LongIcon(17, 4), new LongIcon(29, 4), 
                                new LongIcon(4, 4), new LongIcon(14, 4), new LongIcon(18, 4), new LongIcon(30, 4),
                                new LongIcon(5, 4), new LongIcon(15, 4), new LongIcon(19, 4), new LongIcon(31, 4),
                                new LongIcon(6, 4), new LongIcon(16, 4), new LongIcon(20, 4), new LongIcon(32, 4),
                            }, null, false, null, null, 0, 1)))},
                {314, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents314(_controllerContext),
                        new SlotParams(4, 5, new []{2, 3, 14, 15, 16, 17}, new List<int>{1, 13}, 
                            new []{new LongIcon(4, 4), new LongIcon(14, 4)}, null, false, null, null, 0, 1)))},
                {315, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents315(_controllerContext),
                        new SlotParams(3, 5, new []{2, 3, 4, 5, 6, 7, 8, 21}, null, null,
                            new [] {new Symbol(20, 2, 1), new Symbol(2, 3, 1)}, false, null, null, 0, 1)))},
                {316, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents316(_controllerContext),
                        new SlotParams(5, 5, new[] {2, 14}, null, null, null, false, null, null, 0, 1)))},
                {317, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents317(_controllerContext),
                        new SlotParams(3, 5, new []{2, 13}, new []{1, 3}, null, null, false, null, null, 0, 1)))},
                {318, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents318(_controllerContext),
                        new SlotParams(3, 5, new []{2}, new []{1, 11}, null, null, false, null, null, 0, 1)))},
                {319, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents319(_controllerContext),
                        new SlotParams(4, 5, new []{2}, null, null, null, false, null, null, 0, 4)))},
                {320, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents320(_controllerContext),
                        new SlotParams(4, 5, new []{2, 17}, new []{0, 1, 28, 29}, null, null, false, null, null, 0, 1)))},
                {321, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents321(_controllerContext),
                        new SlotParams(3, 5, new []{2, 11, 12, 13, 14, 15, 16, 17, 18, 23},
                            null, new []{new LongIcon(2, 2)}, null, false, null, null, 0, 1)))},
                {322, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents322(_controllerContext),
                        new SlotParams(4, 5, new []{2, 3, 13, 14}, new int[1], null, null, false, null, null, 0, 1)))},
                {323, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents323(_controllerContext),
                        new SlotParams(4, 5, new[] {2, 13}, null, null, null, false, null, null, 0, 1)))},
                {324, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents324(_controllerContext),
                        new SlotParams(3, 5, new []{2, 16}, new[] { 1, 17}, null, null, false, null, new[] {14}, 11, 1)))},
                {325, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents325(_controllerContext),
                        new SlotParams(3, 5, new []{0, 2}, null, null, null, false, new List<int>(), new[] {13, 14, 15}, 10)))},
                {326, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents326(_controllerContext),
                        new SlotParams(4, 5, new [] {2, 12, 13, 14, 15}, null, null, 
                            new []
                            {
                                new Symbol(4, 2, 1), new Symbol(12, 2, 1), new Symbol(5, 2, 1), new Symbol(13, 2, 1),
                                new Symbol(6, 2, 1), new Symbol(14, 2, 1), new Symbol(7, 2, 1), new Symbol(15, 2, 1)
                            }, false, null, null, 0, 1)))},
                {327, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents327(_controllerContext),
                        new SlotParams(4, 5, new []{2, 25}, null, null, 
                            new []
                            {
                                new Symbol(3, 2, 1), new Symbol(4, 2, 1), new Symbol(5, 2, 1),
                                new Symbol(6, 2, 1), new Symbol(7, 2, 1), 
                            }, false, null, null, 0, 1)))},
                {328, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents328(_controllerContext),
                        new SlotParams(3, 5, new []{2, 15, 16, 17, 18, 19, 20, 21, 22},
                            null, null, null, false, null, null, 0, 1)))},
                {329, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents329(_controllerContext),
                        new SlotParams(3, 5, new []{2}, null, null, null, false, null, null, 0, 1)))},
                {330, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents330(_controllerContext),
                        new SlotParams(3, 5, new []{2}.Concat(Enumerable.Range(12, 10)), null, null, null, false, null, null, 0, 1)))},
                {331, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents331(_controllerContext),
                        new SlotParams(3, 5, new []{2, 12}, null, null, null, false, null, null, 0, 3)))},
                {332, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents332(_controllerContext),
                        new SlotParams(4, 5,  new []{2, 13, 14, 15, 16, 17, 18},
                            null, null,
                            new []
                            {
                                new Symbol(2, 4, 1), 
                                new Symbol(3, 2, 1), new Symbol(4, 2, 1), new Symbol(5, 2, 1),
                                new Symbol(6, 2, 1), new Symbol(7, 2, 1), new Symbol(13, 2, 1), new Symbol(14, 2, 1),
                                new Symbol(15, 2, 1), new Symbol(16, 2, 1), new Symbol(17, 2, 1)
                            },
                            false, new[] {0, 20, 21}, null, 0, 1)))},
                {334, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents334(_controllerContext),
                        new SlotParams(3, 5, new []{2, 12}, null, null, 
                            new []
                            {
                                new Symbol(3, 2, 1)
                            }, false, null, null, 0, 1)))},
                {335, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents335(_controllerContext),
                        new SlotParams(4, 5, new[] {0, 2, 13}, null, null, null, false, null, null, 0, 1)))},
                {336, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents336(_controllerContext),
                        new SlotParams(3, 5, new []{2, 14}, null, null, null, false, null, null, 0, 3)))},
                {337, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents337(_controllerContext),
                        new SlotParams(4, 5, new []{2, 12}, null, null, 
                            new []
                            {
                                new Symbol(3, 2, 1),
                                new Symbol(4, 2, 1), new Symbol(5, 2, 1),
                                new Symbol(6, 2, 1), new Symbol(7, 2, 1)
                            }, false, null, null, 0, 1)))},
                {338, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents338(_controllerContext),
                        new SlotParams(
                            7, 
                            6,
                            new[] {2},
                            new[] {1, 14},
                            null,
                            new[] {new Symbol(1, 2, 1), new Symbol(14, 2, 1)},
                            false, 
                            null, null, 0, 1)))},
                {339, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents339(_controllerContext),
                        new SlotParams(3, 5, new []{2, 13}, new []{0, 1, 14, 15}, null, new[] { new Symbol(3, 2, 1), new Symbol(4, 2, 1) }, false, null, null, 0, 1)))},
                {340, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents340(_controllerContext),
                        new SlotParams(4, 6, 
                            new[] {2, 14, 15},
                            new List<int> {1, 16},
                            null,
                            new[] { new Symbol(20, 3, 1) },
                            false,
                            null,
                            null, 0, 1)))},
                {341, new Lazy<SlotData>(() =>
                    new SlotData(
                        new SlotComponents341(_controllerContext),
                        new SlotParams(3, 3, new []{11, 12, 13, 14, 15, 16},
                            new []{1, 10}, null,
                            new[] 
                            {
                                new Symbol(11, 3, 1), new Symbol(12, 3, 1), new Symbol(13, 3, 1), 
                                new Symbol(14, 3, 1), new Symbol(15, 3, 1), new Symbol(16, 3, 1),
                            }, false, new int[1], null, 0, 1)))},
            };
        }

        /// <summary>
        /// Reports only whether the id has a table entry, and it never builds that entry. It does
        /// not consider stand mode, so it returns false for an id such as 4 even when
        /// GetSlotData(4) would return the stand slot.
        /// </summary>
        public bool IsSupported(int gameId)
        {
            // After Dispose the table is empty, and this returns false for every id.
            return _slots.ContainsKey(gameId);
        }

        /// <summary>
        /// Resolves an id in three steps: a table entry wins, then the stand-mode default, then an
        /// exception. Repeated calls for the same listed id return the same SlotData instance,
        /// because Lazy keeps the first result. SlotData itself builds its components only later,
        /// when SlotComponents is read.
        /// </summary>
        public SlotData GetSlotData(int gameId)
        {
            Lazy<SlotData> res;
            // A single lookup both tests and fetches the wrapper. Fetching the wrapper does not
            // yet construct anything for that id.
            if (_slots.TryGetValue(gameId, out res))
            {
                // The first read runs that id's factory lambda, constructing its components object
                // and SlotParams, and later reads return the cached SlotData. In Lazy's default
                // thread-safety mode, concurrent first reads still build it once. An exception
                // thrown by the lambda is cached and rethrown on every later read for that id.
                return res.Value;
            }
            // Reached only for ids missing from the table. StandMode.On decides between a fallback
            // slot and failure.
            if (StandMode.On)
            {
                // The null-coalescing assignment builds the default slot once and stores it, so in
                // stand mode ids 4 and 9 get the same object. Its size comes from
                // StandMode.SlotSize at that first build, passed as height then width. A later
                // change to SlotSize does not alter the cached slot, which keeps the size it was
                // built with.
                return _standSlot ??
                       (_standSlot =
                           new SlotData(new DefaultSlotComponents(_controllerContext), 
                                        new SlotParams(StandMode.SlotSize.Height, StandMode.SlotSize.Width)));
            }
            // With stand mode off, an unknown id fails here. For example, GetSlotData(4) throws
            // with the message "Slot #4 is not implemented". When stand mode is off, any id for
            // which IsSupported returns false reaches this line, so callers that must not throw
            // should check IsSupported first.
            throw new NotSupportedException(string.Format("Slot #{0} is not implemented", gameId));
        }

        /// <summary>
        /// Empties the table, which drops the references held to every Lazy entry and to any
        /// SlotData they built. Nothing inside those objects is disposed here.
        /// </summary>
        public void Dispose()
        {
            // _standSlot is not reset. With stand mode on, GetSlotData keeps working after
            // disposal and returns the cached default slot for every id, building it first if
            // needed. With stand mode off, every id now throws.
            _slots.Clear();
        }

        #region Support classes

        /// <summary>
        /// Pairs a components description with the SlotParams for one slot and turns the
        /// description into live components on demand. Both caches it holds are filled on first
        /// access and never refreshed, so later calls see the same list and the same array.
        /// </summary>
        public class SlotData
        {
            #region Fields

            /// <summary>
            /// Source of both the component type list and the component instances. GetTypes is
            /// called at most once per SlotData. GetComponents is called again only if an earlier
            /// build threw before the array was cached.
            /// </summary>
            private readonly SlotComponentsBase _componentsInfo;
            /// <summary>
            /// The same instance is returned by SlotParameters and assigned to every built
            /// component's Params.
            /// </summary>
            private readonly SlotParams _params;
            /// <summary>
            /// Null until the first SlotComponents read. After that it holds the built array, even
            /// when the array is empty.
            /// </summary>
            private SlotComponentBase[] _components;
            /// <summary>
            /// Null until the first ComponentsTypes read. After that it holds a List snapshot of
            /// what GetTypes returned then.
            /// </summary>
            private List<ComponentType> _types;

            #endregion

            #region Constructors

            /// <summary>
            /// Internal, so only code in this assembly, such as the factory's table and stand-mode
            /// branch, can create slots. The constructor only stores its arguments and builds
            /// nothing.
            /// </summary>
            internal SlotData(SlotComponentsBase componentsInfo, SlotParams @params)
            {
                // Neither argument is checked. A null components info fails only when types or
                // components are first requested, because that is where it is first dereferenced.
                _componentsInfo = componentsInfo;
                _params = @params;
            }

            

            #endregion

            #region Properties

            /// <summary>
            /// Returns the object given at construction, which is the same one every built
            /// component's Params refers to.
            /// </summary>
            internal SlotParams SlotParameters
            {
                get { return _params; }
            }

            /// <summary>
            /// Gives the component types without building any component instance.
            /// </summary>
            public IEnumerable<ComponentType> ComponentsTypes
            {
                // The list is created on the first read and cached, so GetTypes runs only once per
                // SlotData. Later reads return that same list, typed to callers as IEnumerable.
                get { return _types ?? (_types = _componentsInfo.GetTypes().ToList()); }
            }

            /// <summary>
            /// Every read goes through GetSlotComponents, which builds only on the first successful
            /// read. Callers get the cached array itself, so writing an element into it changes
            /// what later reads return.
            /// </summary>
            internal SlotComponentBase[] SlotComponents
            {
                get { return GetSlotComponents(); }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Builds the component instances once and reuses them. On the first call it asks the
            /// components info for components, gives each one this slot's parameters, gathers them
            /// in a ComponentCollection and caches the array that collection produces.
            /// </summary>
            private SlotComponentBase[] GetSlotComponents()
            {
                // After the first build, GetComponents is not called again, so every later caller
                // shares the same component objects.
                if (_components != null)
                    return _components;
                // Components pass through ComponentCollection rather than straight into an array.
                // The cached array is whatever that collection's ToArray returns.
                var coll = new ComponentCollection();
                // Enumerated once per build. If it yields nothing, the cached array is empty and
                // stays empty.
                foreach (var component in _componentsInfo.GetComponents())
                {
                    // Params is set before Add, so each component already carries the slot's
                    // parameters when the collection receives it. All components of this slot
                    // share this one SlotParams instance.
                    component.Params = _params;
                    coll.Add(component);
                }
                // Stored before returning, so the next SlotComponents read takes the early return
                // above. An exception thrown inside the loop leaves _components null, and the next
                // read starts a fresh build with a new GetComponents call.
                _components = coll.ToArray();
                return _components;
            }

            #endregion
        }

        #endregion

        #endregion
    }
}
