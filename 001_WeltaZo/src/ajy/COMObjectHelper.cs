using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ajy
{
	/// <summary>
	/// Summary description for COMObjectHelper.
	/// </summary>
	internal sealed class COMObjectHelper
	{
		/// <summary>
		/// Create a new instance of a COM object given the PROGID
		/// </summary>
		/// <param name="comProgID">The object to instantiate</param>
		public static object CreateInstance(string comProgID)
		{
			// Returns null for an unregistered ProgID, which then makes Activator.CreateInstance
			// throw.
			Type objType = Type.GetTypeFromProgID(comProgID);
			return	Activator.CreateInstance(objType);
		}

		/// <summary>
		/// Release the passed array of COM objects
		/// </summary>
		public static void ReleaseComObjects(object[] comObjects)
		{
			// See if there is anything to work with
			if (comObjects == null) return;

			// Release the objects
			for (int i = 0; i < comObjects.Length; i++)
			{
				if (comObjects[i] != null)
				{
					try
					{
						// Decrements the runtime callable wrapper's reference count once; other
						// holders of the same wrapper lose it too.
						Marshal.ReleaseComObject(comObjects[i]);
					}
					finally
					{
						// The slot is cleared even if the release throws, so a repeat call skips
						// it.
						comObjects[i] = null;
					}
				}
			}
		}

		/// <summary>
		/// Invoke the given method
		/// </summary>
		/// <param name="comObject">The object to be invoked</param>
		/// <param name="methodName">The method to invoke</param>
		/// <param name="parameters">The parameters for the method</param>
		public static object InvokeMethod(object comObject, string methodName, object[] parameters)
		{
			Type type = comObject.GetType();
			// OptionalParamBinding lets late-bound COM calls omit trailing optional parameters.
			return	type.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.OptionalParamBinding, null, comObject, parameters);
		}

		/// <summary>
		/// Get the value stored in the given property
		/// </summary>
		/// <param name="comObject">The object to examine</param>
		/// <param name="methodName">The property to retrieve</param>
		public static object GetPropertyValue(object comObject, string methodName)
		{
			Type type = comObject.GetType();
			// Passes no arguments, so only parameterless properties can be read this way.
			return	type.InvokeMember(methodName, BindingFlags.GetProperty, null, comObject, null);
		}
	}
}
