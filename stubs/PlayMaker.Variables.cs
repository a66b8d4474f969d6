// Stand-in for PlayMaker's variables, events and action attributes (HutongGames.PlayMaker) used by the game's actions.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class FsmString
    {
        public string Value;

        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }

    public class FsmInt
    {
        public int Value;

        public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
    }

    /// <summary>
    /// Empty in this stub; PlayMaker's FsmObject carries a Unity Object in its Value.
    /// </summary>
    public class FsmObject
    {
    }

    // An FSM variable passed as a method argument: UpdateValue reads it again from its source.
    public class FsmVar
    {
        readonly Func<object> source;
        object value;

        public FsmVar(object constant) : this(constant.GetType(), () => constant) { }

        public FsmVar(Type type, Func<object> source)
        {
            RealType = type;
            this.source = source;
        }

        public Type RealType { get; private set; }

        public void UpdateValue() { value = source(); }

        public object GetValue() { return value; }
    }

    public class FsmEvent
    {
        public readonly string Name;

        public FsmEvent(string name) { Name = name; }

        public static bool IsNullOrEmpty(FsmEvent fsmEvent)
        {
            return fsmEvent == null || string.IsNullOrEmpty(fsmEvent.Name);
        }
    }

    public static class FsmTime
    {
        public static float RealtimeSinceStartup { get { return Time.realtimeSinceStartup; } }
    }

    public enum ActionCategory { Level, Logic, ScriptControl }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public readonly string Category;
        public ActionCategoryAttribute(ActionCategory category) { Category = category.ToString(); }
        public ActionCategoryAttribute(string category) { Category = category; }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public readonly string Text;
        public TooltipAttribute(string text) { Text = text; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CompoundArrayAttribute : Attribute
    {
        /// <summary>
        /// The arguments are dropped here, while PlayMaker's editor uses them to show the two named
        /// arrays as paired rows.
        /// </summary>
        public CompoundArrayAttribute(string name, string firstArrayName, string secondArrayName) { }
    }
}
