//--- __ECO__ __PLAYMAKER__ __ACTION__ ---
using HutongGames.PlayMaker;
using System.Reflection;
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// PlayMaker action that calls a public method, chosen by name, on the DataClass object through
    /// reflection and compares its int result with every configured value, sending the paired event
    /// for each match.
    /// </summary>
    [ActionCategory(ActionCategory.Level)]
    public class PMDataClassIntTest : FsmStateAction
    {
        private FsmObject behaviour;

        [TooltipAttribute("Name of the method to call on the component")]
        public FsmString methodName;

        [TooltipAttribute("Method paramters. NOTE: these must match the method's signature!")]
        public FsmVar[] parameters;

        /// <summary>
        /// compareTo[i] is paired with sendEvent[i]; the event array is indexed with the comparison
        /// array's positions.
        /// </summary>
        [CompoundArray("Int Switches", "Compare Int", "Send Event")]
        public FsmInt[] compareTo;
        public FsmEvent[] sendEvent;

        [TooltipAttribute("Repeat every frame.")]
        public bool everyFrame;

        /// <summary>
        /// Object the cached MethodInfo was resolved on; DoMethodCall compares it with
        /// DataClass.Instance on every call and resolves the method again when they differ.
        /// </summary>
        private UnityEngine.Object cachedBehaviour;
        private Type cachedType;
        private MethodInfo cachedMethodInfo;
        private ParameterInfo[] cachedParameterInfo;
        /// <summary>
        /// Argument buffer, sized to parameters.Length in OnEnter and refilled before each
        /// invocation.
        /// </summary>
        private object[] parametersArray;
        /// <summary>
        /// Collects DoCache failure messages. It is cleared before each DoCache call, so a
        /// non-empty value afterward means the lookup failed.
        /// </summary>
        private string errorString;

        /// <summary>
        /// The buffer must exist before the first call writes into it. Without everyFrame the
        /// action makes one call and finishes; otherwise OnUpdate calls again every frame.
        /// </summary>
        public override void OnEnter()
        {
            parametersArray = new object[parameters.Length];

            DoMethodCall();
            if (!everyFrame)
                Finish();
        }

        public override void OnUpdate()
        {
            DoMethodCall();
        }

        void DoMethodCall()
        {
            if (cachedBehaviour != DataClass.Instance)
            {
                errorString = string.Empty;

                if (!DoCache())
                {
                    Debug.LogError(errorString);
                    Finish();
                    return;
                }
            }

            object result = null;

            // The null argument array is used only for a method without parameters. Otherwise each
            // FsmVar is refreshed with UpdateValue before it is read.
            if (cachedParameterInfo.Length == 0)
            {
                result = cachedMethodInfo.Invoke(cachedBehaviour, null);
            }
            else
            {
                // update params

                for (int i = 0; i < parameters.Length; i++)
                {
                    var fsmVar = parameters[i];
                    fsmVar.UpdateValue();
                    parametersArray[i] = fsmVar.GetValue();
                }

                result = cachedMethodInfo.Invoke(cachedBehaviour, parametersArray);
            }

            // Every entry is checked, so repeated values send several events. For example, a
            // result of 3 with compareTo {1, 3, 3} sends sendEvent[1] and then sendEvent[2]; with
            // no match, nothing is sent.
            for (int i = 0; i < compareTo.Length; i++)
            {
                // Unboxing as int relies on the int return type that ErrorCheck enforces.
                if (compareTo[i].Value == (int)result)
                {
                    Fsm.Event(sendEvent[i]);
                }
            }

        }

        /// <summary>
        /// Uses DataClass.Instance when it is set and otherwise searches the scene with
        /// FindObjectOfType. On failure it appends a message, finishes the action and returns
        /// false. Type.GetMethod(string) finds public methods only, and throws
        /// AmbiguousMatchException when the name is overloaded.
        /// </summary>
        bool DoCache()
        {
            if (DataClass.Instance == null)
            {
                cachedBehaviour = FindObjectOfType<DataClass>();
            }
            else
            {
                cachedBehaviour = DataClass.Instance;
            }

            if (cachedBehaviour == null)
            {
                errorString += "Behaviour is invalid!\n";
                Finish();
                return false;
            }

            cachedType = cachedBehaviour.GetType();

            cachedMethodInfo = cachedType.GetMethod(methodName.Value);
            if (cachedMethodInfo == null)
            {
                errorString += "Method Name is invalid: " + methodName.Value + "\n";
                Finish();
                return false;
            }

            cachedParameterInfo = cachedMethodInfo.GetParameters();

            return true;
        }

        /// <summary>
        /// Editor validation that returns the first problem found, or an empty string: first the
        /// lookup, then the parameter count, then each parameter type, then the int return type.
        /// </summary>
        public override string ErrorCheck()
        {
            errorString = string.Empty;

            DoCache();

            if (!string.IsNullOrEmpty(errorString))
            {
                return errorString;
            }

            // match up fsm var types to paramater types

            if (parameters.Length != cachedParameterInfo.Length)
            {
                return "Parameter count does not match method.\n" +
                       "Method has " + cachedParameterInfo.Length + " parameters.\n" +
                       "You specified " + parameters.Length + " paramaters.";
            }

            for (int i = 0; i < parameters.Length; i++)
            {
                var fsmVar = parameters[i];
                var fsmVarType = fsmVar.RealType;
                var paramType = cachedParameterInfo[i].ParameterType;
                // Requires the exact same Type object, so a derived type or a widening numeric
                // type is reported as a mismatch.
                if (!ReferenceEquals(fsmVarType, paramType))
                {
                    return "Parameters do not match method signature.\n" +
                            "Parameter " + (i + 1) + " (" + fsmVarType + ") " +
                            "should be of type: " + paramType;
                }
            }

            if (!ReferenceEquals(cachedMethodInfo.ReturnType, typeof(int)))
            {
                return "Store Result is of the wrong type.\n" +
                       "It should be of type: " + cachedMethodInfo.ReturnType;
            }

            return string.Empty;
        }
    }
}
