using System;
using System.Collections.Generic;
using Evtero.JSON;
using Evtero.States;
using Evtero.Anim;
using Evtero.Graphics;

namespace Evtero.SceneV2.Resource
{
	/// <summary>
	/// A resource for an action with single frame of animation
	/// </summary>
	public class DiscreteActionResource
	{
		public DiscreteActionResource(){}
				
		[JSONValue]
		public object value;

		[JSONValue(Name="duration")]
		public float Duration;

		[JSONValue(Name="operation")]
		public Operation Operation;

		[JSONValue(Name="property")]
		public string PropertyName;
	}

	/// <summary>
	/// Container for different types of action resources
	/// </summary>
	public class ActionsResource
	{
		private Dictionary<FastString, object> actions;

		public ActionsResource()
		{
			this.actions = new Dictionary<FastString, object>();
		}

		public Dictionary<FastString, Object> Actions
		{
			get { return this.actions; }
		}
	}

	/// <summary>
	/// A resource for empty action (i.e. that does nothing).
	/// </summary>
	public class EmptyActionResource
	{
		public EmptyActionResource(){}

		[JSONValue(Name="duration")]
		public float Duration;
	}

	/// <summary>
	/// Resource for an action that directly calls method of game object
	/// </summary>
	public class MethodActionResource
	{
		public MethodActionResource(){}

		[JSONValue(Name="params")]
		public object[] Parameters;

		[JSONValue(Name="method")]
		public string MethodName;

		[JSONValue(Name="doOnEnd")]
		public bool DoMethodOnEnd;
	}

	/// <summary>
	/// Resource for an action that interpolates values between several timed frames.
	/// </summary>
	public class InterpolateActionResource
	{
		public InterpolateActionResource(){}

		[JSONValue(Name="frames")]
		public ActionFrameResource[] Frames;

		[JSONValue(Name="property")]
		public string PropertyName;

		[JSONValue(Name="operation")]
		public Operation Operation;
	}

	/// <summary>
	/// Resource for an action frame.
	/// </summary>
	public class ActionFrameResource
	{
		public ActionFrameResource()
		{
			this.TimeFunction = TimeFunctionType.Linear;
		}

		[JSONValue(Name="time")]
		public float Time;

		[JSONValue]
		public object value;

		[JSONValue(Name="interpolation")]
		public InterpolationMethod Method;

		[JSONValue(Name="prevCP")]
		public object PreviousControlPoint;

		[JSONValue(Name="nextCP")]
		public object NextControlPoint;

		[JSONValue(Name="timeFunction")]
		public TimeFunctionType TimeFunction;

		[JSONValue(Name = "timeParameters")]
		public decimal[] TimeFunctionParameters;
	}

	/// <summary>
	/// Resource for effects that change blending modes
	/// </summary>
	public class BlendEffectResource
	{
		public BlendEffectResource()
		{
			Enable = true;
			BlendFunction = BlendFunction.Add;
			SourceColorBlendFactor = BlendFactor.One;
			DestinationColorBlendFactor = BlendFactor.Zero;
		}

		[JSONValue(Name="enabled")]
		public bool Enable;

		[JSONValue(Name="function")]
		public BlendFunction BlendFunction;

		[JSONValue(Name="sourceFactor")]
		public BlendFactor SourceColorBlendFactor;

		[JSONValue(Name="destinationFactor")]
		public BlendFactor DestinationColorBlendFactor ;
	}

    public class EffectResource
    {
        public Type Type;
        [JSONValue(Name = "type")]
        public string TypeName;
    }

	public class EffectsResource
	{
		private List<EffectResource> effects;
		
		public EffectsResource()
		{
			this.effects = new List<EffectResource>();
		}

		public List<EffectResource> Effects
		{
			get { return this.effects; }
		}
	}
}
