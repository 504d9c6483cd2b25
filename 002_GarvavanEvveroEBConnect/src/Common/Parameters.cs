/*
 * Wraps a variable argument list, keeping each argument both as its ToString text and as the
 * original object. The constructor builds both arrays at the same length; the indexer and Length
 * read the text array, and GetOriginalParam reads the object array.
 */
using System.Reflection;

namespace Garvavan.Evvero.EBConnect.Common
{
    /**
     * <summary>
     * Parameter information class
     * </summary>
     */
    internal class Parameters
    {
        private object[] originalParameterArray;
        private string[] parameterArray;

        /* ===================================================================
         * Constructor
         * Method:     <<Constructor>> Parameters
         * Class:      Parameters
         * Param:      object[]       parameterObjects    parameter objects
         * Description:Constructor
         * ===================================================================
         */
        public Parameters(params object[] parameterObjects)
        {
            if (parameterObjects != null)
            {
                int length = parameterObjects.Length;
                parameterArray = new string[length];

                for (int i = 0; i < length; i++)
                {
                    object val = parameterObjects[i];
                    // Null and System.Type.Missing, the value passed for omitted optional
                    // arguments, leave the text entry null; for example ("A", null, 5) gives the
                    // text entries "A", null and "5".
                    if (val != null && !System.Type.Missing.Equals(val))
                    {
                        parameterArray[i] = val.ToString();
                    }
                }

                // A shallow copy: later changes to the caller's array do not reach this object,
                // but the elements are the same object references.
                originalParameterArray = new object[length];
                parameterObjects.CopyTo(originalParameterArray, 0);
            }
            else
            {
                // A null array is treated like an empty argument list, so Length is 0 and any
                // index throws.
                parameterArray = new string[0];
                originalParameterArray = new object[0];
            }
        }

        /* ===================================================================
         * GetOriginalParam
         * Method:     GetOriginalParam
         * Class:      Parameters
         * Param:      index       Index
         * Return Type:Object      original object type
         * Description:Return type object
         * ===================================================================
         */
        public object GetOriginalParam(int index)
        {
            // An index outside 0 to Length - 1 throws IndexOutOfRangeException from the array
            // access.
            return originalParameterArray[index];
        }

        /* ===================================================================
         * Property
         * ===================================================================
         */

        /**
         * <summary>
         * Number of elements in parameter array
         * </summary>
         */
        public int Length
        {
            get
            {
                // Counts every slot, including those whose text is null because the argument was
                // null or Missing.
                return parameterArray.Length;
            }
        }

        /**
         * <summary>
         * Indexer
         * </summary>
         */
        public string this[int index]
        {
            get
            {
                return parameterArray[index];
            }
        }
    }
}
