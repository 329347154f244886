// Stand-in for the BioLab framework, which can't be had: a small working replacement written from
// what this program calls (see README.md).
namespace BioLab.Common
{
    using System;

    /// <summary>
    /// Base of every operation whose parameters the user can edit.
    /// </summary>
    public abstract class Algorithm
    {
    }

    /// <summary>
    /// Marks a property that the user sets to tune an algorithm.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AlgorithmParameterAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a property that the caller sets as an input of an algorithm.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AlgorithmInputAttribute : Attribute
    {
    }

    public static class ArrayUtilities
    {
        /// <summary>
        /// The index of the smallest element; the first one where several are equal.
        /// </summary>
        public static int IndexOfMinimum(byte[] values)
        {
            int result = 0;
            for (int i = 1; i < values.Length; i++)
            {
                if (values[i] < values[result])
                {
                    result = i;
                }
            }

            return result;
        }
    }

    public static class Consts
    {
        public const double Sqrt2 = 1.4142135623730951;
    }
}
