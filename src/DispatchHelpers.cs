using System;
using System.Reflection;

namespace telleVik
{
    class DispatchHelpers
    {
        /// <summary>
        /// Turns a script array handed to window.external into an object[], reading its length
        /// and then each element by its index, as a COM (IDispatch) object answers them.
        /// </summary>
        public static object[] GetObjectArrayFrom__COMObjectArray(object comObject)
        {
            if (comObject == null)
            {
                return null;
            }
            Type comType = comObject.GetType();
            int length = Convert.ToInt32(comType.InvokeMember("length", BindingFlags.GetProperty, null, comObject, null));
            object[] oArray = new object[length];
            for (int i = 0; i < length; i++)
            {
                oArray[i] = comType.InvokeMember(i.ToString(), BindingFlags.GetProperty, null, comObject, null);
            }
            return oArray;
        }
    }
}
