/*
 * Wraps a variable argument list in two arrays of equal length: the string form of each argument
 * for indexed reads, and a copy of the original objects for GetOriginalParam.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Common
{
    internal class Parameters
    {
        #region " Member variables "

        private object[] originalParameterArray;

        private string[] parameterArray;

        #endregion

        #region " Constructor "

        public Parameters(params object[] parameterObjects)
        {
            if (parameterObjects != null)
            {
                int arrayLength = parameterObjects.Length;

                parameterArray = new string[arrayLength];
                object parameter;
                for (int i = 0; i < arrayLength; i++)
                {
                    parameter = parameterObjects[i];
                    // Null entries and Type.Missing stay null in the string array rather than
                    // becoming text. For example, the arguments (5, null, Type.Missing) give the
                    // strings "5", null, null.
                    if (parameter != null
                        && !Type.Missing.Equals(parameter))
                    {
                        parameterArray[i] = parameter.ToString();
                    }
                }

                originalParameterArray = new object[arrayLength];
                // Copies references into a new array, so later element swaps in the caller's array
                // do not show here, though the objects themselves are shared.
                parameterObjects.CopyTo(originalParameterArray, 0);
            }
            else
            {
                // An explicit null argument list gives empty arrays, so Length is 0 and every
                // index throws.
                parameterArray = new string[] { };
                originalParameterArray = new object[] { };
            }
        }

        #endregion

        #region " Public methods or functions "

        /// <summary>
        /// Returns the argument exactly as passed, including null or Type.Missing; an index outside
        /// 0 to Length-1 throws IndexOutOfRangeException.
        /// </summary>
        public object GetOriginalParam(int index)
        {
            return originalParameterArray[index];
        }

        #endregion

        #region " Properties "

        public string this[int index]
        {
            get
            {
                return parameterArray[index];
            }
        }

        public int Length
        {
            get
            {
                return parameterArray.Length;
            }
        }

        #endregion
    }
}
