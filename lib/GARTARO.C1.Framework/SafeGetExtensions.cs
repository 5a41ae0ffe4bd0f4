using System;

namespace GARTARO.C1.Framework
{
    public static class SafeGetExtensions
    {
        /// <summary>
        /// The child that argGetChild reads from the parent, or default when the parent is null.
        /// </summary>
        public static TChild? SafeGetChild<TParent, TChild>(this TParent? argParent, Func<TParent, TChild?> argGetChild)
            where TParent : class
        {
            return argParent == null ? default : argGetChild(argParent);
        }
    }
}
