/*
 * Supplies a fixed lookup table of residual ratios indexed by durable years, together with a map
 * from column keys to column positions. The class keeps no state: GetDepreciateResidualRatioTable
 * forwards to a private builder that returns a new 101-row jagged array on every call. Callers can
 * therefore change the returned array without affecting later calls. Each row has four decimals,
 * and GetColumnName gives their meaning by key: years, DepreciateRatio, DepreciateResidualRatioA
 * and DepreciateResidualRatioB.
 */
using System.Collections.Generic;
using System.Resources;

namespace ZENVIVO.Resource.AA
{
    /// <summary>
    /// 改正前定率法の最低耐用年数別の残存割合取得クラス
    /// </summary>
    internal class DepreciateResidualRatio
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DepreciateResidualRatio()
        {
        }

        /// <summary>
        /// 改正前定率法の最低耐用年数別の残存割合表取得
        /// </summary>
        public decimal[][] GetDepreciateResidualRatioTable()
        {
            // Public wrapper around the private builder. Every call allocates a new array, so a
            // caller that needs the table repeatedly should keep its own reference.
            return this.GetDepreciateResidualRatio();
        }

        /// <summary>
        /// カラム名称のディクショナリ取得
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetColumnName()
        {
            // Lets callers read a row by key instead of by a bare index. For example,
            // row[GetColumnName()[ColumnName.DepreciateResidualRatioB]] reads position 3. A new
            // dictionary is built per call, and a key not listed here throws KeyNotFoundException
            // on lookup.
            return new Dictionary<string, int>()
            {
                { ColumnName.DurableYears,  0},
                { ColumnName.DepreciateRatio,  1},
                { ColumnName.DepreciateResidualRatioA,  2},
                { ColumnName.DepreciateResidualRatioB,  3},
            };
        }


        /// <summary>
        /// 改正前定率法の最低耐用年数別の残存割合表取得
        /// </summary>
        /// <returns></returns>
        private decimal[][] GetDepreciateResidualRatio()
        {
            // Row i holds durable years i in position 0, for i from 0 to 100, so a caller can
            // index the array directly by years. For example, table[10] is {10, 0.206, 0.897,
            // 0.794}, and table[100] is the last row; indexing by years above 100 or below 0 goes
            // past the array's bounds. Row 0 is all zeros and works as a placeholder, so years 0
            // yields zero ratios. From row 1 onward, position 3 is always 1 minus position 1: for
            // row 10, 1 − 0.206 = 0.794. Position 2 lies at about the midpoint of 1 and position
            // 3, to three decimals; for row 10, (1 + 0.794) / 2 = 0.897, and for row 1, (1 + 0) /
            // 2 = 0.500. Going down the rows, position 1 never rises while positions 2 and 3 never
            // fall. Some neighbouring rows repeat the same values, such as 86 to 89, because the
            // figures carry only three decimals.
            return new decimal[][]
            {
                new decimal[]{ 0,  0.000M, 0.000M, 0.000M },
                new decimal[]{ 1,  1.000M, 0.500M, 0.000M },
                new decimal[]{ 2,  0.684M, 0.658M, 0.316M },
                new decimal[]{ 3,  0.536M, 0.732M, 0.464M },
                new decimal[]{ 4,  0.438M, 0.781M, 0.562M },
                new decimal[]{ 5,  0.369M, 0.815M, 0.631M },
                new decimal[]{ 6,  0.319M, 0.840M, 0.681M },
                new decimal[]{ 7,  0.280M, 0.860M, 0.720M },
                new decimal[]{ 8,  0.250M, 0.875M, 0.750M },
                new decimal[]{ 9,  0.226M, 0.887M, 0.774M },
                new decimal[]{ 10, 0.206M, 0.897M, 0.794M },
                new decimal[]{ 11, 0.189M, 0.905M, 0.811M },
                new decimal[]{ 12, 0.175M, 0.912M, 0.825M },
                new decimal[]{ 13, 0.162M, 0.919M, 0.838M },
                new decimal[]{ 14, 0.152M, 0.924M, 0.848M },
                new decimal[]{ 15, 0.142M, 0.929M, 0.858M },
                new decimal[]{ 16, 0.134M, 0.933M, 0.866M },
                new decimal[]{ 17, 0.127M, 0.936M, 0.873M },
                new decimal[]{ 18, 0.120M, 0.940M, 0.880M },
                new decimal[]{ 19, 0.114M, 0.943M, 0.886M },
                new decimal[]{ 20, 0.109M, 0.945M, 0.891M },
                new decimal[]{ 21, 0.104M, 0.948M, 0.896M },
                new decimal[]{ 22, 0.099M, 0.950M, 0.901M },
                new decimal[]{ 23, 0.095M, 0.952M, 0.905M },
                new decimal[]{ 24, 0.092M, 0.954M, 0.908M },
                new decimal[]{ 25, 0.088M, 0.956M, 0.912M },
                new decimal[]{ 26, 0.085M, 0.957M, 0.915M },
                new decimal[]{ 27, 0.082M, 0.959M, 0.918M },
                new decimal[]{ 28, 0.079M, 0.960M, 0.921M },
                new decimal[]{ 29, 0.076M, 0.962M, 0.924M },
                new decimal[]{ 30, 0.074M, 0.963M, 0.926M },
                new decimal[]{ 31, 0.072M, 0.964M, 0.928M },
                new decimal[]{ 32, 0.069M, 0.965M, 0.931M },
                new decimal[]{ 33, 0.067M, 0.966M, 0.933M },
                new decimal[]{ 34, 0.066M, 0.967M, 0.934M },
                new decimal[]{ 35, 0.064M, 0.968M, 0.936M },
                new decimal[]{ 36, 0.062M, 0.969M, 0.938M },
                new decimal[]{ 37, 0.060M, 0.970M, 0.940M },
                new decimal[]{ 38, 0.059M, 0.970M, 0.941M },
                new decimal[]{ 39, 0.057M, 0.971M, 0.943M },
                new decimal[]{ 40, 0.056M, 0.972M, 0.944M },
                new decimal[]{ 41, 0.055M, 0.972M, 0.945M },
                new decimal[]{ 42, 0.053M, 0.973M, 0.947M },
                new decimal[]{ 43, 0.052M, 0.974M, 0.948M },
                new decimal[]{ 44, 0.051M, 0.974M, 0.949M },
                new decimal[]{ 45, 0.050M, 0.975M, 0.950M },
                new decimal[]{ 46, 0.049M, 0.975M, 0.951M },
                new decimal[]{ 47, 0.048M, 0.976M, 0.952M },
                new decimal[]{ 48, 0.047M, 0.976M, 0.953M },
                new decimal[]{ 49, 0.046M, 0.977M, 0.954M },
                new decimal[]{ 50, 0.045M, 0.977M, 0.955M },
                new decimal[]{ 51, 0.044M, 0.978M, 0.956M },
                new decimal[]{ 52, 0.043M, 0.978M, 0.957M },
                new decimal[]{ 53, 0.043M, 0.978M, 0.957M },
                new decimal[]{ 54, 0.042M, 0.979M, 0.958M },
                new decimal[]{ 55, 0.041M, 0.979M, 0.959M },
                new decimal[]{ 56, 0.040M, 0.980M, 0.960M },
                new decimal[]{ 57, 0.040M, 0.980M, 0.960M },
                new decimal[]{ 58, 0.039M, 0.980M, 0.961M },
                new decimal[]{ 59, 0.038M, 0.981M, 0.962M },
                new decimal[]{ 60, 0.038M, 0.981M, 0.962M },
                new decimal[]{ 61, 0.037M, 0.981M, 0.963M },
                new decimal[]{ 62, 0.036M, 0.982M, 0.964M },
                new decimal[]{ 63, 0.036M, 0.982M, 0.964M },
                new decimal[]{ 64, 0.035M, 0.982M, 0.965M },
                new decimal[]{ 65, 0.035M, 0.982M, 0.965M },
                new decimal[]{ 66, 0.034M, 0.983M, 0.966M },
                new decimal[]{ 67, 0.034M, 0.983M, 0.966M },
                new decimal[]{ 68, 0.033M, 0.983M, 0.967M },
                new decimal[]{ 69, 0.033M, 0.983M, 0.967M },
                new decimal[]{ 70, 0.032M, 0.984M, 0.968M },
                new decimal[]{ 71, 0.032M, 0.984M, 0.968M },
                new decimal[]{ 72, 0.032M, 0.984M, 0.968M },
                new decimal[]{ 73, 0.031M, 0.984M, 0.969M },
                new decimal[]{ 74, 0.031M, 0.984M, 0.969M },
                new decimal[]{ 75, 0.030M, 0.985M, 0.970M },
                new decimal[]{ 76, 0.030M, 0.985M, 0.970M },
                new decimal[]{ 77, 0.030M, 0.985M, 0.970M },
                new decimal[]{ 78, 0.029M, 0.985M, 0.971M },
                new decimal[]{ 79, 0.029M, 0.985M, 0.971M },
                new decimal[]{ 80, 0.028M, 0.986M, 0.972M },
                new decimal[]{ 81, 0.028M, 0.986M, 0.972M },
                new decimal[]{ 82, 0.028M, 0.986M, 0.972M },
                new decimal[]{ 83, 0.027M, 0.986M, 0.973M },
                new decimal[]{ 84, 0.027M, 0.986M, 0.973M },
                new decimal[]{ 85, 0.026M, 0.987M, 0.974M },
                new decimal[]{ 86, 0.026M, 0.987M, 0.974M },
                new decimal[]{ 87, 0.026M, 0.987M, 0.974M },
                new decimal[]{ 88, 0.026M, 0.987M, 0.974M },
                new decimal[]{ 89, 0.026M, 0.987M, 0.974M },
                new decimal[]{ 90, 0.025M, 0.987M, 0.975M },
                new decimal[]{ 91, 0.025M, 0.987M, 0.975M },
                new decimal[]{ 92, 0.025M, 0.987M, 0.975M },
                new decimal[]{ 93, 0.025M, 0.987M, 0.975M },
                new decimal[]{ 94, 0.024M, 0.988M, 0.976M },
                new decimal[]{ 95, 0.024M, 0.988M, 0.976M },
                new decimal[]{ 96, 0.024M, 0.988M, 0.976M },
                new decimal[]{ 97, 0.023M, 0.988M, 0.977M },
                new decimal[]{ 98, 0.023M, 0.988M, 0.977M },
                new decimal[]{ 99, 0.023M, 0.988M, 0.977M },
                new decimal[]{ 100, 0.023M, 0.988M, 0.977M },
            };
        }
    }
}
