namespace ReelsEngine.ActionPlan
{
}

namespace ReelsEngine.Activation
{
}

namespace ReelsEngine.Activators
{
}

namespace ReelsEngine.Base
{
}

namespace ReelsEngine.Base.Actions
{
}

namespace ReelsEngine.BaseGame.ActionsPlayers
{
}

namespace ReelsEngine.BaseGame.BaseStateMachine
{
}

namespace ReelsEngine.BaseGame.Common
{
}

namespace ReelsEngine.BaseGame.Components
{
}

namespace ReelsEngine.BaseGame.Components.GameComponents
{
}

namespace ReelsEngine.BaseGame.Config.Common
{
}

namespace ReelsEngine.BaseGame.Configuration
{
}

namespace ReelsEngine.BaseGame.Engine
{
}

namespace ReelsEngine.BaseGame.Extension
{
}

namespace ReelsEngine.BaseGame.Extension.Config
{
}

namespace ReelsEngine.BaseGame.Fsm
{
}

namespace ReelsEngine.BaseGame.GameLogic
{
}

namespace ReelsEngine.BaseGame.GamingStandards
{
}

namespace ReelsEngine.BaseGame.Helpers
{
}

namespace ReelsEngine.BaseGame.IconsConfigParsing
{
}

namespace ReelsEngine.BaseGame.Integration
{
}

namespace ReelsEngine.BaseGame.Interfaces
{
}

namespace ReelsEngine.BaseGame.Layout
{
}

namespace ReelsEngine.BaseGame.Lines
{
}

namespace ReelsEngine.BaseGame.Machines
{
}

namespace ReelsEngine.BaseGame.Math
{
}

namespace ReelsEngine.BaseGame.Model
{
}

namespace ReelsEngine.BaseGame.Places
{
}

namespace ReelsEngine.BaseGame.ReelNetAPI.Result
{
}

namespace ReelsEngine.BaseGame.Slot
{
}

namespace ReelsEngine.BaseGame.SlotMachines
{
}

namespace ReelsEngine.BaseGame.SpinSchemas
{
}

namespace ReelsEngine.BaseGame.StateMachine.Actions
{
}

namespace ReelsEngine.BaseGame.StateMachine.Animations
{
}

namespace ReelsEngine.BaseGame.StateMachine.Core
{
}

namespace ReelsEngine.BaseGame.StateMachine.Logic
{
}

namespace ReelsEngine.BaseGame.StateMachine.Machina
{
}

namespace ReelsEngine.BaseGame.StateMachine.Result
{
}

namespace ReelsEngine.BaseGame.StateMachine.States.Actions
{
}

namespace ReelsEngine.BaseGame.StateMachine.StatesEx
{
}

namespace ReelsEngine.BaseGame.StateMachine.Transitions.AutoSpins
{
}

namespace ReelsEngine.BaseGame.StateMachine.Transitions.Guards
{
}

namespace ReelsEngine.BaseGame.StateMachine.Transitions.Inner
{
}

namespace ReelsEngine.BaseGame.StateMachines
{
}

namespace ReelsEngine.BaseGame.Systems
{
}

namespace ReelsEngine.BaseGame.Utils
{
}

namespace ReelsEngine.BaseGame.WinCalculation
{
}

namespace ReelsEngine.Commands
{
}

namespace ReelsEngine.Common
{
}

namespace ReelsEngine.CommonGame
{
}

namespace ReelsEngine.Components.ComponentTypes
{
}

namespace ReelsEngine.Components.Data
{
}

namespace ReelsEngine.Components.Services
{
}

namespace ReelsEngine.Components.WildActivatorComponents
{
}

namespace ReelsEngine.Configs
{
}

namespace ReelsEngine.Configuration
{
}

namespace ReelsEngine.Control
{
}

namespace ReelsEngine.Controllers
{
}

namespace ReelsEngine.DTO
{
}

namespace ReelsEngine.Desc
{
}

namespace ReelsEngine.DynamicSymbols
{
}

namespace ReelsEngine.Effects
{
}

namespace ReelsEngine.Ext
{
}

namespace ReelsEngine.Extents
{
}

namespace ReelsEngine.GameControllers
{
}

namespace ReelsEngine.GlobalProvider
{
}

namespace ReelsEngine.Helpers
{
}

namespace ReelsEngine.HistoryService
{
}

namespace ReelsEngine.Info
{
}

namespace ReelsEngine.Json
{
}

namespace ReelsEngine.Layout
{
}

namespace ReelsEngine.LegacyReelsEngine
{
}

namespace ReelsEngine.LineAnimations
{
}

namespace ReelsEngine.Lines.ModelStates
{
}

namespace ReelsEngine.MachineModel
{
}

namespace ReelsEngine.MultiGame
{
}

namespace ReelsEngine.NewLib
{
}

namespace ReelsEngine.NotificationsTimeline
{
}

namespace ReelsEngine.PCL
{
}

namespace ReelsEngine.Presentation
{
}

namespace ReelsEngine.Pull
{
}

namespace ReelsEngine.Pulses
{
}

namespace ReelsEngine.ReelActivation
{
}

namespace ReelsEngine.ReelNet
{
}

namespace ReelsEngine.ReelRoom
{
}

namespace ReelsEngine.ReelViewOld
{
}

namespace ReelsEngine.ReelsDesign
{
}

namespace ReelsEngine.ReelsSceneObjects.AnimationStates
{
}

namespace ReelsEngine.ReelsSceneObjects.Data
{
}

namespace ReelsEngine.ReelsSceneObjects.Scene
{
}

namespace ReelsEngine.Regular
{
}

namespace ReelsEngine.RngSystem
{
}

namespace ReelsEngine.RoboSlots
{
}

namespace ReelsEngine.Scene
{
}

namespace ReelsEngine.SequentialAnimations
{
}

namespace ReelsEngine.SlotModel
{
}

namespace ReelsEngine.SlotState
{
}

namespace ReelsEngine.Slots
{
}

namespace ReelsEngine.Slots.Components
{
}

namespace ReelsEngine.Sound
{
}

namespace ReelsEngine.SoundData
{
}

namespace ReelsEngine.SpecialView
{
}

namespace ReelsEngine.StateMachineExtensions
{
}

namespace ReelsEngine.Symbols
{
}

namespace ReelsEngine.Views
{
}

namespace ReelsEngine.Win
{
}

namespace ReelsEngine.WinAnimations
{
}

namespace ReelsEngine.configs
{
}

namespace SM.ReelsEngine.API
{
}

namespace ReelsEngine.BaseGame.StateMachine.Machina.States
{
}

namespace ReelsEngine.MachineModel.Results
{
}

namespace ReelsEngine.MachineModel.Processing
{
}

namespace ReelsEngine.MultiGame.Reels
{
}

namespace ReelsEngine.GameControllers.Interfaces
{
}

namespace ReelsEngine.BaseGame.Slot.Reels
{
}

namespace ReelsEngine.Bonus.StateMachine
{
}

namespace ReelsEngine.GameControllers.Interfaces.Dto
{
}

namespace ReelsEngine.BaseGame.Components.LoaderActions
{
}

namespace ReelsEngine.Controllers.Commands
{
}

namespace ReelsEngine.Controllers.Events
{
}

namespace ReelsEngine.LegacyReelsEngine.SetEvents
{
}

namespace ReelsEngine.BaseGame.StateMachines.Slot.Triggers
{
}

namespace ReelsEngine.BaseGame.Events
{
}
