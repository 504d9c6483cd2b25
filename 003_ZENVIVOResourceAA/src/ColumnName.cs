/*
 * Holds the string keys used to name table columns. DepreciateResidualRatio.GetColumnName maps
 * four of them to positions 0 to 3 of its residual-ratio rows.
 */
namespace ZENVIVO.Resource.AA
{
    /// <summary>
    /// カラム名称定数クラス
    /// </summary>
    public class ColumnName
    {
        /// <summary>法定耐用年数</summary>
        public const string DurableYears = "DurableYears";
        /// <summary>償却率</summary>
        public const string DepreciateRatio = "DepreciateRatio";
        /// <summary>改定償却率</summary>
        public const string RevisionDepreciateRatio = "RevisionDepreciateRatio";
        /// <summary>保証率</summary>
        public const string GuaranteeRatio = "GuaranteeRatio";
        /// <summary>
        /// Key for column 2 of the residual-ratio table, as mapped by
        /// DepreciateResidualRatio.GetColumnName.
        /// </summary>
        public const string DepreciateResidualRatioA = "DepreciateResidualRatioA";
        /// <summary>
        /// Key for column 3 of that table. In every row from 1 year up, this column equals 1 minus
        /// the DepreciateRatio column.
        /// </summary>
        public const string DepreciateResidualRatioB = "DepreciateResidualRatioB";
        /// <summary>経過年数</summary>
        public const string ProgressYears = "ProgressYears";
        /// <summary>未償却残高割合</summary>
        public const string UndepreciatedRatio = "UndepreciatedRatio";
    }
}
