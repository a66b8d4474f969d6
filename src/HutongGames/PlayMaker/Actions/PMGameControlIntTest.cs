/*
 * A PlayMaker action that calls a named public method on GameControl by reflection and sends the
 * event paired with each compareTo value equal to the method's int result. The method lookup is
 * cached and rebuilt whenever GameControl.Instance no longer matches the cached object, with a
 * scene search when the singleton is null. ErrorCheck checks at edit time that the parameter count
 * and types match the method and that it returns int.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Reflection;

namespace HutongGames.PlayMaker.Actions
{
	
	[ActionCategory(ActionCategory.ScriptControl)]
	public class PMGameControlIntTest : FsmStateAction
	{
		
		// Setup
		private FsmObject behaviour;
		[Tooltip("Name of the method to call on the component")]
		public FsmString methodName;

		// Parameters
		[Tooltip("Method paramters. NOTE: these must match the method's signature!")]
		public FsmVar[] parameters;

		// Special boolean comparison
		[CompoundArray("Int Switches", "Compare Int", "Send Event")]
		public FsmInt[] compareTo;
		public FsmEvent[] sendEvent;

		// Setup
		[Tooltip("Repeat every frame.")]
		public bool everyFrame;
		
		// cached
		private UnityEngine.Object cachedBehaviour;
		private System.Type cachedType;
		private MethodInfo cachedMethodInfo;
		private ParameterInfo[] cachedParameterInfo;
		private object[] parametersArray;
		private string errorString;

		public override void OnEnter()
		{			
			// This array is sized to parameters.Length on each state entry; ErrorCheck requires
			// that count to equal the method's parameter count, which Invoke needs.
			parametersArray = new object[parameters.Length];	// create once, and re-use.

			DoMethodCall();

			// With everyFrame off, the call runs once on entry; otherwise OnUpdate repeats it each
			// frame until an event leaves the state.
			if (!everyFrame) Finish();
		}
		
		public override void OnUpdate()
		{
			DoMethodCall();
		}

		void DoMethodCall()
		{
			if (cachedBehaviour != GameControl.Instance)
			{
				// re-cache if different behaviour
				errorString = string.Empty;
				if (!DoCache())
				{
					Debug.LogError(errorString);
					Finish();
					return;
				}
			}
			
			// get parameters
			object value = null;
			if (cachedParameterInfo.Length == 0)
			{
				// no parameters, invoke now and store result
				value = cachedMethodInfo.Invoke(cachedBehaviour, null);
			}
			else
			{
				// get parameters
				for(int i = 0; i < parameters.Length; i++)
				{
					var param = parameters[i];
					// The bound variable is read again on each call, so repeated calls pass
					// current values.
					param.UpdateValue();
					parametersArray[i] = param.GetValue();
				}

				// invoke and store result
				value = cachedMethodInfo.Invoke(cachedBehaviour, parametersArray);
				
			}
			// Every index whose compareTo equals the result fires sendEvent at the same index, so
			// duplicate values send several events. For example, compareTo {0, 2, 2} with a result
			// of 2 fires sendEvent[1] and sendEvent[2].
			for (int i = 0; i < compareTo.Length; i++)
			{
				if (compareTo[i].Value == (int)value)
				{
					Fsm.Event(sendEvent[i]);
				}
			}
		}
		
		/// <summary>
		/// Resolves the target and its MethodInfo; on failure it appends to errorString, finishes
		/// the action and returns false.
		/// </summary>
		bool DoCache()
		{
			if(GameControl.Instance == null)
			{
				cachedBehaviour = GameObject.FindObjectOfType<GameControl>();
			}
			else
			{
				cachedBehaviour = GameControl.Instance;
			}
			
			if (cachedBehaviour == null)
			{
				errorString += "Behaviour is invalid!\n";
				Finish();
				return false;
			}

			cachedType = cachedBehaviour.GetType();
			// GetMethod by name alone finds only public methods, and it throws if the name is
			// overloaded.
			cachedMethodInfo = cachedType.GetMethod(methodName.Value);

			// check method exists
			if (cachedMethodInfo == null)
			{
				errorString += "Method Name is invalid: " + methodName.Value + "\n";
				Finish();
				return false;
			}

			cachedParameterInfo = cachedMethodInfo.GetParameters();
				
			return true;
		}
		
		public override string ErrorCheck()
		{
			errorString = string.Empty;

			DoCache();

			// bail out if we couldn't cache in one way or the other
			if (!string.IsNullOrEmpty(errorString))
				return errorString;

			// check method parameters
			if (parameters.Length != cachedParameterInfo.Length)
			{
				return "Parameter count does not match method.\n" +
					"Method has " + cachedParameterInfo.Length + " parameters.\n" +
					"You specified " + parameters.Length + " paramaters.";
			}

			for (int i = 0; i < parameters.Length; i++)
			{
				var param = parameters[i];
				var paramType = param.RealType;
				var methodType = cachedParameterInfo[i].ParameterType;

				if (paramType != methodType)
				{
					return 
						"Parameters do not match method signature.\n" +
							"Parameter " + (i + 1) + " (" + paramType + ") " +
							"should be of type: " + methodType;
				}
			}

			// check return type matches store result type
			if (cachedMethodInfo.ReturnType != typeof(int))
			{
				return
					"Store Result is of the wrong type.\n" +
						"It should be of type: " + cachedMethodInfo.ReturnType;
			}

			return string.Empty;
		}
	}
}
