/*
 * Supplies fixed lookup tables of depreciation ratios keyed by durable years, plus maps that name
 * the column positions in their rows. A caller picks a table through GetTaxDepreciateRatioTable
 * with an integer method code, and the switch there sends codes 0 to 4 to one of five private
 * builders while rejecting any other code. Each builder returns a jagged decimal array of 101 rows
 * in which row i starts with the value i, so the row for a given number of years sits at that same
 * index. Three tables hold two values per row and two hold four, and GetColumnName lets callers
 * read a row by column name instead of by position. The class keeps no fields, so calls carry no
 * shared state and may come in any order.
 */
using System;
using System.Collections.Generic;

namespace ZENVIVO.Resource.AA
{
    /// <summary>
    /// 法定償却率を返す
    /// </summary>
    class TaxDepreciateRatio
    {
        /// <summary>
        /// The constructor sets nothing up; every method result depends only on its argument, so
        /// one instance can serve any number of lookups.
        /// </summary>
        public TaxDepreciateRatio()
        {

        }

        /// <summary>
        /// Returns the whole ratio table for a method code. Code 0 gives the two-column
        /// NewFixedMoney table, 1 the four-column DDB table, 2 the four-column NewFixedRatio table,
        /// 3 the two-column OldFixedMoney table and 4 the two-column OldFixedRatio table. Each call
        /// builds new arrays, so a caller may change the returned rows without affecting any later
        /// call. For example, code 0 followed by reading index 10 yields the row {10, 0.100}, and
        /// code 1 followed by index 10 yields {10, .200, .250, .06552}.
        /// </summary>
        public decimal[][] GetTaxDepreciateRatioTable(int depreciateMethod)
        {
            // Case labels are matched by value, so listing 3 before 2 changes nothing. Moving a
            // code to another case would hand its callers a table with a different number of
            // columns per row, and any position read by index 2 or 3 would then fail on the
            // two-column tables.
            switch (depreciateMethod)
            {
                case 0: return GetTaxDepreciateRatio_NewFixedMoney();
                case 1: return GetTaxDepreciateRatio_DDB();
                case 3: return GetTaxDepreciateRatio_OldFixedMoney();
                case 2: return GetTaxDepreciateRatio_NewFixedRatio();
                case 4: return GetTaxDepreciateRatio_OldFixedRatio();
                // Any code outside 0 to 4, negatives included, raises ArgumentOutOfRangeException
                // with its default message. No table is built in that case, so a caller gets no
                // partial result to fall back on.
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds a map from column name to position within a row. For tableNo 0, 1 or 2 it holds
        /// DurableYears at 0 and DepreciateRatio at 1. Any other value, including negatives and
        /// values above 4, gets those two plus RevisionDepreciateRatio at 2 and GuaranteeRatio at
        /// 3. The method checks no range and throws for no input. For example,
        /// GetColumnName(3)["GuaranteeRatio"] returns 3, while GetColumnName(0) has no such key and
        /// the indexer throws KeyNotFoundException. Reading position 2 or 3 from a two-column row
        /// raises IndexOutOfRangeException.
        /// </summary>
        public Dictionary<string, int> GetColumnName(int tableNo)
        {
            // A new dictionary is built on each call, so the caller owns it and may add to it
            // freely. Keys use the default ordinal comparer, so lookups must match the spelling
            // and case exactly.
            Dictionary<string, int> hash = new Dictionary<string, int>();

            // Only these three exact values take the short branch; every other integer falls
            // through to the four-key map.
            if (tableNo == 0 || tableNo == 1 || tableNo == 2)
            {
                // Both branches add DurableYears and DepreciateRatio at 0 and 1, so code that
                // reads only those two names works with either map.
                hash.Add("DurableYears", 0);
                hash.Add("DepreciateRatio", 1);
            }
            else
            {
                // Add would throw on a repeated key, but each branch adds each name once, so no
                // call can fail here.
                hash.Add("DurableYears", 0);
                hash.Add("DepreciateRatio", 1);
                // Positions 2 and 3 line up with the third and fourth values in the four-column
                // tables, such as .833 and .02789 in the NewFixedRatio row for three years.
                hash.Add("RevisionDepreciateRatio", 2);
                hash.Add("GuaranteeRatio", 3);
            }

            // The dictionary goes back as built; nothing else keeps a reference to it.
            return hash;
        }

        /// <summary>
        /// Builds the two-column table reached with method code 3. Each row holds the years and a
        /// ratio with three decimal places; row 0 holds 0.000 and row 1 holds 1.000. Neighbouring
        /// years often share a ratio: 83 through 90 all hold 0.012 and 91 through 99 all hold
        /// 0.011. A ratio therefore cannot be mapped back to a single number of years. Compared
        /// with NewFixedMoney, some rows are lower by 0.001, for example 3 years is 0.333 here and
        /// 0.334 there.
        /// </summary>
        private decimal[][] GetTaxDepreciateRatio_OldFixedMoney()
        {
            // Because each row index equals its first value, a caller can index by years directly
            // without searching. Row 100 is the last, so there is no entry for more than 100
            // years. Decimal literals keep their written scale, so 0.100M keeps three places when
            // printed.
            return new decimal[][]
            {
                new decimal[] {0, 0.000M},
                new decimal[] {1, 1.000M},
                new decimal[] {2, 0.500M},
                new decimal[] {3, 0.333M},
                new decimal[] {4, 0.250M},
                new decimal[] {5, 0.200M},
                new decimal[] {6, 0.166M},
                new decimal[] {7, 0.142M},
                new decimal[] {8, 0.125M},
                new decimal[] {9, 0.111M},
                new decimal[] {10, 0.100M},
                new decimal[] {11, 0.090M},
                new decimal[] {12, 0.083M},
                new decimal[] {13, 0.076M},
                new decimal[] {14, 0.071M},
                new decimal[] {15, 0.066M},
                new decimal[] {16, 0.062M},
                new decimal[] {17, 0.058M},
                new decimal[] {18, 0.055M},
                new decimal[] {19, 0.052M},
                new decimal[] {20, 0.050M},
                new decimal[] {21, 0.048M},
                new decimal[] {22, 0.046M},
                new decimal[] {23, 0.044M},
                new decimal[] {24, 0.042M},
                new decimal[] {25, 0.040M},
                new decimal[] {26, 0.039M},
                new decimal[] {27, 0.037M},
                new decimal[] {28, 0.036M},
                new decimal[] {29, 0.035M},
                new decimal[] {30, 0.034M},
                new decimal[] {31, 0.033M},
                new decimal[] {32, 0.032M},
                new decimal[] {33, 0.031M},
                new decimal[] {34, 0.030M},
                new decimal[] {35, 0.029M},
                new decimal[] {36, 0.028M},
                new decimal[] {37, 0.027M},
                new decimal[] {38, 0.027M},
                new decimal[] {39, 0.026M},
                new decimal[] {40, 0.025M},
                new decimal[] {41, 0.025M},
                new decimal[] {42, 0.024M},
                new decimal[] {43, 0.024M},
                new decimal[] {44, 0.023M},
                new decimal[] {45, 0.023M},
                new decimal[] {46, 0.022M},
                new decimal[] {47, 0.022M},
                new decimal[] {48, 0.021M},
                new decimal[] {49, 0.021M},
                new decimal[] {50, 0.020M},
                new decimal[] {51, 0.020M},
                new decimal[] {52, 0.020M},
                new decimal[] {53, 0.019M},
                new decimal[] {54, 0.019M},
                new decimal[] {55, 0.019M},
                new decimal[] {56, 0.018M},
                new decimal[] {57, 0.018M},
                new decimal[] {58, 0.018M},
                new decimal[] {59, 0.017M},
                new decimal[] {60, 0.017M},
                new decimal[] {61, 0.017M},
                new decimal[] {62, 0.017M},
                new decimal[] {63, 0.016M},
                new decimal[] {64, 0.016M},
                new decimal[] {65, 0.016M},
                new decimal[] {66, 0.016M},
                new decimal[] {67, 0.015M},
                new decimal[] {68, 0.015M},
                new decimal[] {69, 0.015M},
                new decimal[] {70, 0.015M},
                new decimal[] {71, 0.014M},
                new decimal[] {72, 0.014M},
                new decimal[] {73, 0.014M},
                new decimal[] {74, 0.014M},
                new decimal[] {75, 0.014M},
                new decimal[] {76, 0.014M},
                new decimal[] {77, 0.013M},
                new decimal[] {78, 0.013M},
                new decimal[] {79, 0.013M},
                new decimal[] {80, 0.013M},
                new decimal[] {81, 0.013M},
                new decimal[] {82, 0.013M},
                new decimal[] {83, 0.012M},
                new decimal[] {84, 0.012M},
                new decimal[] {85, 0.012M},
                new decimal[] {86, 0.012M},
                new decimal[] {87, 0.012M},
                new decimal[] {88, 0.012M},
                new decimal[] {89, 0.012M},
                new decimal[] {90, 0.012M},
                new decimal[] {91, 0.011M},
                new decimal[] {92, 0.011M},
                new decimal[] {93, 0.011M},
                new decimal[] {94, 0.011M},
                new decimal[] {95, 0.011M},
                new decimal[] {96, 0.011M},
                new decimal[] {97, 0.011M},
                new decimal[] {98, 0.011M},
                new decimal[] {99, 0.011M},
                new decimal[] {100, 0.010M}
            };
        }

        /// <summary>
        /// Builds the two-column table reached with method code 0, in the same shape as
        /// OldFixedMoney. In each row where the two tables differ, this one is higher by 0.001.
        /// Examples are 9 years at 0.112 against 0.111, 27 years at 0.038 against 0.037, 71 years
        /// at 0.015 against 0.014, and 83 years at 0.013 against 0.012. Rows 20 through 26 and the
        /// range from 84 to 100 match the old table exactly, so a test that checks only those years
        /// cannot tell the two tables apart.
        /// </summary>
        private decimal[][] GetTaxDepreciateRatio_NewFixedMoney()
        {
            // Row 0 holds a ratio of 0.000, so a lookup with zero years returns a zero ratio
            // instead of running off the array. Row 100 ends the table at 0.010.
            return new decimal[][]
            {
                new decimal[] {0, 0.000M},
                new decimal[] {1, 1.000M},
                new decimal[] {2, 0.500M},
                new decimal[] {3, 0.334M},
                new decimal[] {4, 0.250M},
                new decimal[] {5, 0.200M},
                new decimal[] {6, 0.167M},
                new decimal[] {7, 0.143M},
                new decimal[] {8, 0.125M},
                new decimal[] {9, 0.112M},
                new decimal[] {10, 0.100M},
                new decimal[] {11, 0.091M},
                new decimal[] {12, 0.084M},
                new decimal[] {13, 0.077M},
                new decimal[] {14, 0.072M},
                new decimal[] {15, 0.067M},
                new decimal[] {16, 0.063M},
                new decimal[] {17, 0.059M},
                new decimal[] {18, 0.056M},
                new decimal[] {19, 0.053M},
                new decimal[] {20, 0.050M},
                new decimal[] {21, 0.048M},
                new decimal[] {22, 0.046M},
                new decimal[] {23, 0.044M},
                new decimal[] {24, 0.042M},
                new decimal[] {25, 0.040M},
                new decimal[] {26, 0.039M},
                new decimal[] {27, 0.038M},
                new decimal[] {28, 0.036M},
                new decimal[] {29, 0.035M},
                new decimal[] {30, 0.034M},
                new decimal[] {31, 0.033M},
                new decimal[] {32, 0.032M},
                new decimal[] {33, 0.031M},
                new decimal[] {34, 0.030M},
                new decimal[] {35, 0.029M},
                new decimal[] {36, 0.028M},
                new decimal[] {37, 0.028M},
                new decimal[] {38, 0.027M},
                new decimal[] {39, 0.026M},
                new decimal[] {40, 0.025M},
                new decimal[] {41, 0.025M},
                new decimal[] {42, 0.024M},
                new decimal[] {43, 0.024M},
                new decimal[] {44, 0.023M},
                new decimal[] {45, 0.023M},
                new decimal[] {46, 0.022M},
                new decimal[] {47, 0.022M},
                new decimal[] {48, 0.021M},
                new decimal[] {49, 0.021M},
                new decimal[] {50, 0.020M},
                new decimal[] {51, 0.020M},
                new decimal[] {52, 0.020M},
                new decimal[] {53, 0.019M},
                new decimal[] {54, 0.019M},
                new decimal[] {55, 0.019M},
                new decimal[] {56, 0.018M},
                new decimal[] {57, 0.018M},
                new decimal[] {58, 0.018M},
                new decimal[] {59, 0.017M},
                new decimal[] {60, 0.017M},
                new decimal[] {61, 0.017M},
                new decimal[] {62, 0.017M},
                new decimal[] {63, 0.016M},
                new decimal[] {64, 0.016M},
                new decimal[] {65, 0.016M},
                new decimal[] {66, 0.016M},
                new decimal[] {67, 0.015M},
                new decimal[] {68, 0.015M},
                new decimal[] {69, 0.015M},
                new decimal[] {70, 0.015M},
                new decimal[] {71, 0.015M},
                new decimal[] {72, 0.014M},
                new decimal[] {73, 0.014M},
                new decimal[] {74, 0.014M},
                new decimal[] {75, 0.014M},
                new decimal[] {76, 0.014M},
                new decimal[] {77, 0.013M},
                new decimal[] {78, 0.013M},
                new decimal[] {79, 0.013M},
                new decimal[] {80, 0.013M},
                new decimal[] {81, 0.013M},
                new decimal[] {82, 0.013M},
                new decimal[] {83, 0.013M},
                new decimal[] {84, 0.012M},
                new decimal[] {85, 0.012M},
                new decimal[] {86, 0.012M},
                new decimal[] {87, 0.012M},
                new decimal[] {88, 0.012M},
                new decimal[] {89, 0.012M},
                new decimal[] {90, 0.012M},
                new decimal[] {91, 0.011M},
                new decimal[] {92, 0.011M},
                new decimal[] {93, 0.011M},
                new decimal[] {94, 0.011M},
                new decimal[] {95, 0.011M},
                new decimal[] {96, 0.011M},
                new decimal[] {97, 0.011M},
                new decimal[] {98, 0.011M},
                new decimal[] {99, 0.011M},
                new decimal[] {100, 0.010M}
            };
        }

        /// <summary>
        /// Builds the two-column table reached with method code 4. Its ratios are well above the
        /// fixed-money tables for the same years: 10 years gives 0.206 here against 0.100, and 2
        /// years gives 0.684 against 0.500. Unlike NewFixedRatio, this table has no revision or
        /// guarantee column, so reading position 2 or 3 from its rows throws. The tail flattens,
        /// with 97 through 100 years all at 0.023.
        /// </summary>
        private decimal[][] GetTaxDepreciateRatio_OldFixedRatio()
        {
            // As in the fixed-money tables, row 0 holds 0.000 and row 1 holds 1.000, so one year
            // of life yields the full ratio.
            return new decimal[][]
            {
                new decimal[] {0, 0.000M},
                new decimal[] {1, 1.000M},
                new decimal[] {2, 0.684M},
                new decimal[] {3, 0.536M},
                new decimal[] {4, 0.438M},
                new decimal[] {5, 0.369M},
                new decimal[] {6, 0.319M},
                new decimal[] {7, 0.280M},
                new decimal[] {8, 0.250M},
                new decimal[] {9, 0.226M},
                new decimal[] {10, 0.206M},
                new decimal[] {11, 0.189M},
                new decimal[] {12, 0.175M},
                new decimal[] {13, 0.162M},
                new decimal[] {14, 0.152M},
                new decimal[] {15, 0.142M},
                new decimal[] {16, 0.134M},
                new decimal[] {17, 0.127M},
                new decimal[] {18, 0.120M},
                new decimal[] {19, 0.114M},
                new decimal[] {20, 0.109M},
                new decimal[] {21, 0.104M},
                new decimal[] {22, 0.099M},
                new decimal[] {23, 0.095M},
                new decimal[] {24, 0.092M},
                new decimal[] {25, 0.088M},
                new decimal[] {26, 0.085M},
                new decimal[] {27, 0.082M},
                new decimal[] {28, 0.079M},
                new decimal[] {29, 0.076M},
                new decimal[] {30, 0.074M},
                new decimal[] {31, 0.072M},
                new decimal[] {32, 0.069M},
                new decimal[] {33, 0.067M},
                new decimal[] {34, 0.066M},
                new decimal[] {35, 0.064M},
                new decimal[] {36, 0.062M},
                new decimal[] {37, 0.060M},
                new decimal[] {38, 0.059M},
                new decimal[] {39, 0.057M},
                new decimal[] {40, 0.056M},
                new decimal[] {41, 0.055M},
                new decimal[] {42, 0.053M},
                new decimal[] {43, 0.052M},
                new decimal[] {44, 0.051M},
                new decimal[] {45, 0.050M},
                new decimal[] {46, 0.049M},
                new decimal[] {47, 0.048M},
                new decimal[] {48, 0.047M},
                new decimal[] {49, 0.046M},
                new decimal[] {50, 0.045M},
                new decimal[] {51, 0.044M},
                new decimal[] {52, 0.043M},
                new decimal[] {53, 0.043M},
                new decimal[] {54, 0.042M},
                new decimal[] {55, 0.041M},
                new decimal[] {56, 0.040M},
                new decimal[] {57, 0.040M},
                new decimal[] {58, 0.039M},
                new decimal[] {59, 0.038M},
                new decimal[] {60, 0.038M},
                new decimal[] {61, 0.037M},
                new decimal[] {62, 0.036M},
                new decimal[] {63, 0.036M},
                new decimal[] {64, 0.035M},
                new decimal[] {65, 0.035M},
                new decimal[] {66, 0.034M},
                new decimal[] {67, 0.034M},
                new decimal[] {68, 0.033M},
                new decimal[] {69, 0.033M},
                new decimal[] {70, 0.032M},
                new decimal[] {71, 0.032M},
                new decimal[] {72, 0.032M},
                new decimal[] {73, 0.031M},
                new decimal[] {74, 0.031M},
                new decimal[] {75, 0.030M},
                new decimal[] {76, 0.030M},
                new decimal[] {77, 0.030M},
                new decimal[] {78, 0.029M},
                new decimal[] {79, 0.029M},
                new decimal[] {80, 0.028M},
                new decimal[] {81, 0.028M},
                new decimal[] {82, 0.028M},
                new decimal[] {83, 0.027M},
                new decimal[] {84, 0.027M},
                new decimal[] {85, 0.026M},
                new decimal[] {86, 0.026M},
                new decimal[] {87, 0.026M},
                new decimal[] {88, 0.026M},
                new decimal[] {89, 0.026M},
                new decimal[] {90, 0.025M},
                new decimal[] {91, 0.025M},
                new decimal[] {92, 0.025M},
                new decimal[] {93, 0.025M},
                new decimal[] {94, 0.024M},
                new decimal[] {95, 0.024M},
                new decimal[] {96, 0.024M},
                new decimal[] {97, 0.023M},
                new decimal[] {98, 0.023M},
                new decimal[] {99, 0.023M},
                new decimal[] {100, 0.023M}
            };
        }

        /// <summary>
        /// Builds the four-column table reached with method code 2. Each row holds years,
        /// DepreciateRatio and RevisionDepreciateRatio with three places, and GuaranteeRatio with
        /// five places. Rows 0 to 2 hold zero in the last two columns, and rows 1 and 2 both hold a
        /// ratio of 1.000. From 3 years up, the third value is never below the second; at 91 to 94
        /// years they are equal at .027. The guarantee column does not fall steadily, since 91
        /// years holds .00649 while 90 years holds .00603, so callers must not assume it decreases
        /// with years.
        /// </summary>
        private decimal[][] GetTaxDepreciateRatio_NewFixedRatio()
        {
            // Worked lookup: index 10 gives {10, .250, .334, .04448}. With a four-key map from
            // GetColumnName, "DepreciateRatio" maps to 1 and returns .250, while "GuaranteeRatio"
            // maps to 3 and returns .04448. Literals written without a leading zero, such as
            // .833M, hold the same value as 0.833M.
            return new decimal[][]
            {
                new decimal[] {0, 0.000M, 0.000M, 0.00000M},
                new decimal[] {1, 1.000M, 0.000M, 0.00000M},
                new decimal[] {2, 1.000M, 0.000M, 0.00000M},
                new decimal[] {3, .833M, 1.000M, .02789M},
                new decimal[] {4, .625M, 1.000M, .05274M},
                new decimal[] {5, .500M, 1.000M, .06249M},
                new decimal[] {6, .417M, .500M, .05776M},
                new decimal[] {7, .357M, .500M, .05496M},
                new decimal[] {8, .313M, .334M, .05111M},
                new decimal[] {9, .278M, .334M, .04731M},
                new decimal[] {10, .250M, .334M, .04448M},
                new decimal[] {11, .227M, .250M, .04123M},
                new decimal[] {12, .208M, .250M, .03870M},
                new decimal[] {13, .192M, .200M, .03633M},
                new decimal[] {14, .179M, .200M, .03389M},
                new decimal[] {15, .167M, .200M, .03217M},
                new decimal[] {16, .156M, .167M, .03063M},
                new decimal[] {17, .147M, .167M, .02905M},
                new decimal[] {18, .139M, .143M, .02757M},
                new decimal[] {19, .132M, .143M, .02616M},
                new decimal[] {20, .125M, .143M, .02517M},
                new decimal[] {21, .119M, .125M, .02408M},
                new decimal[] {22, .114M, .125M, .02296M},
                new decimal[] {23, .109M, .112M, .02226M},
                new decimal[] {24, .104M, .112M, .02157M},
                new decimal[] {25, .100M, .112M, .02058M},
                new decimal[] {26, .096M, .100M, .01989M},
                new decimal[] {27, .093M, .100M, .01902M},
                new decimal[] {28, .089M, .091M, .01866M},
                new decimal[] {29, .086M, .091M, .01803M},
                new decimal[] {30, .083M, .084M, .01766M},
                new decimal[] {31, .081M, .084M, .01688M},
                new decimal[] {32, .078M, .084M, .01655M},
                new decimal[] {33, .076M, .077M, .01585M},
                new decimal[] {34, .074M, .077M, .01532M},
                new decimal[] {35, .071M, .072M, .01532M},
                new decimal[] {36, .069M, .072M, .01494M},
                new decimal[] {37, .068M, .072M, .01425M},
                new decimal[] {38, .066M, .067M, .01393M},
                new decimal[] {39, .064M, .067M, .01370M},
                new decimal[] {40, .063M, .067M, .01317M},
                new decimal[] {41, .061M, .063M, .01306M},
                new decimal[] {42, .060M, .063M, .01261M},
                new decimal[] {43, .058M, .059M, .01248M},
                new decimal[] {44, .057M, .059M, .01210M},
                new decimal[] {45, .056M, .059M, .01175M},
                new decimal[] {46, .054M, .056M, .01175M},
                new decimal[] {47, .053M, .056M, .01153M},
                new decimal[] {48, .052M, .053M, .01126M},
                new decimal[] {49, .051M, .053M, .01102M},
                new decimal[] {50, .050M, .053M, .01072M},
                new decimal[] {51, .049M, .050M, .01053M},
                new decimal[] {52, .048M, .050M, .01036M},
                new decimal[] {53, .047M, .048M, .01028M},
                new decimal[] {54, .046M, .048M, .01015M},
                new decimal[] {55, .045M, .046M, .01007M},
                new decimal[] {56, .045M, .046M, .00961M},
                new decimal[] {57, .044M, .046M, .00952M},
                new decimal[] {58, .043M, .044M, .00945M},
                new decimal[] {59, .042M, .044M, .00934M},
                new decimal[] {60, .042M, .044M, .00895M},
                new decimal[] {61, .041M, .042M, .00892M},
                new decimal[] {62, .040M, .042M, .00882M},
                new decimal[] {63, .040M, .042M, .00847M},
                new decimal[] {64, .039M, .040M, .00847M},
                new decimal[] {65, .038M, .039M, .00847M},
                new decimal[] {66, .038M, .039M, .00828M},
                new decimal[] {67, .037M, .038M, .00828M},
                new decimal[] {68, .037M, .038M, .00810M},
                new decimal[] {69, .036M, .038M, .00800M},
                new decimal[] {70, .036M, .038M, .00771M},
                new decimal[] {71, .035M, .036M, .00771M},
                new decimal[] {72, .035M, .036M, .00751M},
                new decimal[] {73, .034M, .035M, .00751M},
                new decimal[] {74, .034M, .035M, .00738M},
                new decimal[] {75, .033M, .034M, .00738M},
                new decimal[] {76, .033M, .034M, .00726M},
                new decimal[] {77, .032M, .033M, .00726M},
                new decimal[] {78, .032M, .033M, .00716M},
                new decimal[] {79, .032M, .033M, .00693M},
                new decimal[] {80, .031M, .032M, .00693M},
                new decimal[] {81, .031M, .032M, .00683M},
                new decimal[] {82, .030M, .031M, .00683M},
                new decimal[] {83, .030M, .031M, .00673M},
                new decimal[] {84, .030M, .031M, .00653M},
                new decimal[] {85, .029M, .030M, .00653M},
                new decimal[] {86, .029M, .030M, .00645M},
                new decimal[] {87, .029M, .030M, .00627M},
                new decimal[] {88, .028M, .029M, .00627M},
                new decimal[] {89, .028M, .029M, .00620M},
                new decimal[] {90, .028M, .029M, .00603M},
                new decimal[] {91, .027M, .027M, .00649M},
                new decimal[] {92, .027M, .027M, .00632M},
                new decimal[] {93, .027M, .027M, .00615M},
                new decimal[] {94, .027M, .027M, .00598M},
                new decimal[] {95, .026M, .027M, .00594M},
                new decimal[] {96, .026M, .027M, .00578M},
                new decimal[] {97, .026M, .027M, .00563M},
                new decimal[] {98, .026M, .027M, .00549M},
                new decimal[] {99, .025M, .026M, .00549M},
                new decimal[] {100, .025M, .026M, .00546M}
            };
        }

        /// <summary>
        /// Builds the four-column table reached with method code 1, in the same column order as
        /// NewFixedRatio. Rows 1 and 2 hold a ratio of 1.000 with zero revision and guarantee
        /// values, and row 3 starts the non-zero columns with .667, 1.000 and .11089. The guarantee
        /// column jumps upward at some years: 72 holds .01006 and 73 holds .01063. It rises again
        /// at 82, at 86 and at 89, so it cannot be treated as sorted.
        /// </summary>
        private decimal[][] GetTaxDepreciateRatio_DDB()
        {
            // From 82 years to the end the two ratio columns are equal, for example .024 at 82 and
            // .020 at 100. They are also equal at 73 to 75 years, at .027. Elsewhere the revision
            // value is the larger one, for instance .400 against .500 at 5 years. The last row,
            // for 100 years, is {100, .020, .020, .00742}.
            return new decimal[][]
            {
                new decimal[] {0, 0.000M, 0.000M, 0.00000M},
                new decimal[] {1, 1.000M, 0.000M, 0.00000M},
                new decimal[] {2, 1.000M, 0.000M, 0.00000M},
                new decimal[] {3, .667M, 1.000M, .11089M},
                new decimal[] {4, .500M, 1.000M, .12499M},
                new decimal[] {5, .400M, .500M, .10800M},
                new decimal[] {6, .333M, .334M, .09911M},
                new decimal[] {7, .286M, .334M, .08680M},
                new decimal[] {8, .250M, .334M, .07909M},
                new decimal[] {9, .222M, .250M, .07126M},
                new decimal[] {10, .200M, .250M, .06552M},
                new decimal[] {11, .182M, .200M, .05992M},
                new decimal[] {12, .167M, .200M, .05566M},
                new decimal[] {13, .154M, .167M, .05180M},
                new decimal[] {14, .143M, .167M, .04854M},
                new decimal[] {15, .133M, .143M, .04565M},
                new decimal[] {16, .125M, .143M, .04294M},
                new decimal[] {17, .118M, .125M, .04038M},
                new decimal[] {18, .111M, .112M, .03884M},
                new decimal[] {19, .105M, .112M, .03693M},
                new decimal[] {20, .100M, .112M, .03486M},
                new decimal[] {21, .095M, .100M, .03335M},
                new decimal[] {22, .091M, .100M, .03182M},
                new decimal[] {23, .087M, .091M, .03052M},
                new decimal[] {24, .083M, .084M, .02969M},
                new decimal[] {25, .080M, .084M, .02841M},
                new decimal[] {26, .077M, .084M, .02716M},
                new decimal[] {27, .074M, .077M, .02624M},
                new decimal[] {28, .071M, .072M, .02568M},
                new decimal[] {29, .069M, .072M, .02463M},
                new decimal[] {30, .067M, .072M, .02366M},
                new decimal[] {31, .065M, .067M, .02286M},
                new decimal[] {32, .063M, .067M, .02216M},
                new decimal[] {33, .061M, .063M, .02161M},
                new decimal[] {34, .059M, .063M, .02097M},
                new decimal[] {35, .057M, .059M, .02051M},
                new decimal[] {36, .056M, .059M, .01974M},
                new decimal[] {37, .054M, .056M, .01950M},
                new decimal[] {38, .053M, .056M, .01882M},
                new decimal[] {39, .051M, .053M, .01860M},
                new decimal[] {40, .050M, .053M, .01791M},
                new decimal[] {41, .049M, .050M, .01741M},
                new decimal[] {42, .048M, .050M, .01694M},
                new decimal[] {43, .047M, .048M, .01664M},
                new decimal[] {44, .045M, .046M, .01664M},
                new decimal[] {45, .044M, .046M, .01634M},
                new decimal[] {46, .043M, .044M, .01601M},
                new decimal[] {47, .043M, .044M, .01532M},
                new decimal[] {48, .042M, .044M, .01499M},
                new decimal[] {49, .041M, .042M, .01475M},
                new decimal[] {50, .040M, .042M, .01440M},
                new decimal[] {51, .039M, .040M, .01422M},
                new decimal[] {52, .038M, .039M, .01422M},
                new decimal[] {53, .038M, .039M, .01370M},
                new decimal[] {54, .037M, .038M, .01370M},
                new decimal[] {55, .036M, .038M, .01337M},
                new decimal[] {56, .036M, .038M, .01288M},
                new decimal[] {57, .035M, .036M, .01281M},
                new decimal[] {58, .034M, .035M, .01281M},
                new decimal[] {59, .034M, .035M, .01240M},
                new decimal[] {60, .033M, .034M, .01240M},
                new decimal[] {61, .033M, .034M, .01201M},
                new decimal[] {62, .032M, .033M, .01201M},
                new decimal[] {63, .032M, .033M, .01165M},
                new decimal[] {64, .031M, .032M, .01165M},
                new decimal[] {65, .031M, .032M, .01130M},
                new decimal[] {66, .030M, .031M, .01130M},
                new decimal[] {67, .030M, .031M, .01097M},
                new decimal[] {68, .029M, .030M, .01097M},
                new decimal[] {69, .029M, .030M, .01065M},
                new decimal[] {70, .029M, .030M, .01034M},
                new decimal[] {71, .028M, .029M, .01034M},
                new decimal[] {72, .028M, .029M, .01006M},
                new decimal[] {73, .027M, .027M, .01063M},
                new decimal[] {74, .027M, .027M, .01035M},
                new decimal[] {75, .027M, .027M, .01007M},
                new decimal[] {76, .026M, .027M, .00980M},
                new decimal[] {77, .026M, .027M, .00954M},
                new decimal[] {78, .026M, .027M, .00929M},
                new decimal[] {79, .025M, .026M, .00929M},
                new decimal[] {80, .025M, .026M, .00907M},
                new decimal[] {81, .025M, .026M, .00884M},
                new decimal[] {82, .024M, .024M, .00929M},
                new decimal[] {83, .024M, .024M, .00907M},
                new decimal[] {84, .024M, .024M, .00885M},
                new decimal[] {85, .024M, .024M, .00864M},
                new decimal[] {86, .023M, .023M, .00885M},
                new decimal[] {87, .023M, .023M, .00864M},
                new decimal[] {88, .023M, .023M, .00844M},
                new decimal[] {89, .022M, .022M, .00863M},
                new decimal[] {90, .022M, .022M, .00844M},
                new decimal[] {91, .022M, .022M, .00825M},
                new decimal[] {92, .022M, .022M, .00807M},
                new decimal[] {93, .022M, .022M, .00790M},
                new decimal[] {94, .021M, .021M, .00807M},
                new decimal[] {95, .021M, .021M, .00790M},
                new decimal[] {96, .021M, .021M, .00773M},
                new decimal[] {97, .021M, .021M, .00757M},
                new decimal[] {98, .020M, .020M, .00773M},
                new decimal[] {99, .020M, .020M, .00757M},
                new decimal[] {100, .020M, .020M, .00742M}
            };
        }
    }
}
