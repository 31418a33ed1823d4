/*
 * Declares two empty marker attributes that can be applied only to classes and carry no data of
 * their own.
 */
namespace renteBex.StationeryInterface
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class StationeryPluginAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class OptionsPluginAttribute : Attribute
    {
    }
}
