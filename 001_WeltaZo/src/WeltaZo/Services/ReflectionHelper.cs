namespace WeltaZo.Services
{
    /// <summary>
    /// Static-only helper; the private constructor prevents instances.
    /// </summary>
    internal sealed class ReflectionHelper
    {
        /// <summary>
        /// Initializes static members of the <see cref="ReflectionHelper"/> class.
        /// </summary>
        static ReflectionHelper()
        {
            // explicit static constructor to tell C# compiler
            // not to mark type as before field init
        }

        private ReflectionHelper()
        {
        }

        /// <summary>
        /// Copies the specified child.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="child">The child.</param>
        /// <param name="parent">The parent.</param>
        public static void Copy<T>(object child, object parent)
        {
            // Only properties of T are copied, so members the derived type adds are left
            // untouched.
            foreach (var pInfo in typeof(T).GetProperties())
            {
                // Read-only or write-only properties are skipped rather than throwing.
                if (pInfo.CanRead && pInfo.CanWrite)
                {
                    // Values are assigned by reference, so lists and nested objects end up shared
                    // with the parent.
                    pInfo.SetValue(child, pInfo.GetValue(parent));
                }
            }
        }
    }
}
