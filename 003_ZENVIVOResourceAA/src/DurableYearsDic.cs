/*
 * Gives the partial class a public parameterless constructor that performs no setup.
 */
namespace ZENVIVO.Resource.AA
{
    partial class DurableYearsDic
    {
        public DurableYearsDic(){

            }
    }
}
