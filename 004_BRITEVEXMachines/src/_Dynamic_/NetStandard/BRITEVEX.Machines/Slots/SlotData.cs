/*
 * Holds one slot's component description and parameters and hands out its components, which are
 * built once and cached. GetSlotComponents asks the SlotComponentsBase for components from a
 * lifetime scope, drops null entries, stamps each with the shared SlotParams and keeps the
 * resulting array. ComponentsTypes caches the type list the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using BRITEVEX.Games.API.Api;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots
{
	public class SlotData : ISlotData
	{
		readonly SlotComponentsBase _componentsInfo;
		readonly SlotParams _params;
		/// <summary>
		/// Both caches are filled on first access and never reset; Dispose leaves them as they are.
		/// </summary>
		SlotComponentBase[] _components;
		List<ComponentType> _types;
		readonly IReadOnlyDictionary<string, int> _protocolVersionMap;

		internal SlotData(SlotComponentsBase componentsInfo, SlotParams @params, IReadOnlyDictionary<string, int> protocolVersionMap = null)
		{
			_componentsInfo = componentsInfo;
			_params = @params;
			_protocolVersionMap = protocolVersionMap;
		}

		internal SlotParams SlotParameters{get { return _params; }}
		
		public SlotComponentsBase ComponentsInfo { get { return _componentsInfo; } }

		public ISlotComponent[] SlotComponents(ILifetimeScope scope)
		{
			return GetSlotComponents(scope);
		}

		public bool IsWide { get { return _params.IsWide; } }
		public Type ComponentsInfoType { get { return ComponentsInfo.GetType(); } }

		public void RegisterSlotTypes(ContainerBuilder builder)
		{
			ComponentsInfo.RegisterSlotTypes(builder);
		}


		public IReadOnlyDictionary<string, int> ProtocolVersionMap => _protocolVersionMap;


		/// <summary>
		/// Fixed to SM_COMMON for every instance.
		/// </summary>
		public ApiType ApiType { get {return ApiType.SM_COMMON;} }

		public void Dispose()
		{
		}

		public IEnumerable<IComponentType> ComponentsTypes
		{
		    get
		    {
		        if (_types == null) _types = _componentsInfo.GetTypes().ToList();
		        return _types;
		    }
		    
        }

		ISlotComponent[] GetSlotComponents(ILifetimeScope scope)
		{
		    // Returns the first built array on every later call, so a scope passed afterwards is
		    // not used.
		    if (_components != null) 
		        return _components;

			var componentCollection = new ComponentCollection();
		    foreach (var component in _componentsInfo.GetComponents(scope))
		    {
		        if (component == null) continue;
		        // Every component receives the same SlotParams instance that this SlotData holds.
		        component.Params = _params;
                componentCollection.Add(component);
		    }

		    _components = componentCollection.ToArray();
		    return _components;
		}
	}
}
