/*
 * Solves a beam resting on an elastic foundation by finite elements and returns, for each node,
 * its position, deflection and the end actions there. BoEF treats each BeamA row as a node,
 * numbers two freedoms per node (deflection, rotation) through formnf and num_to_g, and builds
 * each two-node element's bending and foundation matrix by Gauss quadrature using sample and
 * fmbeam. formkv adds these into one banded upper-triangle vector, banred factors it in place and
 * bacsub solves it against the nodal loads, overwriting the load vector with displacements. The
 * stored element matrices are then multiplied by those displacements in MATMUL to recover end
 * actions. The internal arrays are 1-based with index 0 unused, and each helper reads the storage
 * layout the previous one wrote, so the order of calls matters.
 */
using FENRERA.Calculator.DerivedInputs;
using FENRERA.Entities;
using System;
using System.Linq;

namespace FENRERA.Calculator
{
    public class SmithMethods
    {
        //This function contains the logic for soil and embedment calculations
        //It takes inputs from simulation sheet
        //And outputs calculations of Deflections or Moments on each step of embedment evaluation

        /// <summary>
        /// This function contains the logic for soil and embedment calculations. It takes inputs from simulation sheet.
        /// And outputs calculations of Deflections or Moments on each step of embedment evaluation.
        /// </summary>
        public static bool BoEF(double[,] BeamA, double[,] LoadA,
                      Object FixedNodeA, Int32 NIP, Int32 Loaded_Nodes, ref double[,] Resa)
        {
            // BeamA column 0 is the node position, column 1 scales the curvature (bending) term
            // and column 2 the shape-function product (foundation) term. The result is false when
            // a solve step produces infinity or NaN, and in that case Resa is not written.
            Boolean Bo_EF = true;

            double[,] s_km, s_kkm, s_mas, s_tem;
            double[] s_fun, s_eld, s_Loads, s_wtp, s_v, s_ds;
            double[,] s_num, s_coord, s_wt;
            double[] s_der2;
            double[] s_B = null;
            double[,,] s_xykmr;
            int[] s_flag, s_g;
            int[,] s_nf;
            int[,] s_xys, s_xykm;
            int[] s_xyn;

            // N rows give N-1 elements and N nodes; for example, 3 rows give 2 elements and 3
            // nodes.
            int sL_Nos = BeamA.GetLength(0) - 1;
            int s_n_nels = 0;
            double s_el = 0, s_fn = 0, s_ra = 0, s_rb = 0;
            int iel;

            // Quadrature order is clamped to the 2 to 6 points that sample fills, so an NIP of 8
            // runs as 6.
            if (NIP < 2) NIP = 2;
            if (NIP > 6) NIP = 6;

            s_n_nels = sL_Nos + 1;

            s_nf = new int[3, s_n_nels + 1];
            s_km = new double[5, 5];
            s_num = new double[3, 2];
            s_coord = new double[2, s_n_nels + 1];
            s_eld = new double[5];
            s_xys = new int[3, sL_Nos + 1];
            s_xyn = new int[3];
            s_g = new int[5];
            s_xykm = new int[5, sL_Nos + 1];
            s_kkm = new double[5, 5];
            s_mas = new double[5, 5];
            s_ds = new double[sL_Nos + 1];
            s_tem = new double[5, 5];
            s_xykmr = new double[5, 5, sL_Nos + 1];
            s_der2 = new double[5];
            s_fun = new double[5];
            s_wt = new double[NIP + 1, 2];
            s_wtp = new double[NIP + 1];
            s_flag = new int[sL_Nos + 1];

            double s_fa = BeamA[0, 2];
            double s_fb = BeamA[1, 2];
            double s_rn = BeamA[0, 1];

            for (int i = 1; i <= sL_Nos; i++)
            {
                s_ds[i] = BeamA[i, 0] - BeamA[i - 1, 0];
                s_flag[i] = 1;
            }

            // Every freedom of every node is marked free and none is set to 0, so no support is
            // imposed and only the foundation term keeps the assembled matrix from being singular.
            for (int j = 1; j <= 2; j++)
                for (int i = 1; i <= s_n_nels; i++) s_nf[j, i] = 1;

            formnf(ref s_nf);
            // After numbering, the largest freedom number is the total equation count, two per
            // node, so 3 nodes give 6. This count is the row stride of the banded storage.
            int s_kw = (from int s_item in s_nf select s_item).Cast<int>().Max();
            int s_MK1 = 0;

            for (iel = 1; iel <= sL_Nos; iel++)
            {
                geometry_2l(iel, s_ds[iel], ref s_num, s_xyn);
                num_to_g(s_xyn, s_nf, ref s_g, 4);
                for (int k = 1; k <= 2; k++)
                    s_xys[k, iel] = s_xyn[k];
                for (int i = 1; i <= 2; i++)
                    s_coord[1, s_xyn[i]] = s_num[i, 1];
                for (int j = 1; j <= 4; j++)
                    s_xykm[j, iel] = s_g[j];

                // Adjacent nodes give freedoms such as 3..6, so the half-bandwidth is 3.
                int s_k = bandwidth(s_g);
                if (s_MK1 < s_k) s_MK1 = s_k;
            }

            // The storage holds the diagonal plus MK1 off-diagonals, each s_kw long, plus unused
            // index 0; 6 equations and a half-bandwidth of 3 give 25.
            int s_Mel1 = s_kw * (s_MK1 + 1) + 1;

            s_v = new double[s_Mel1];
            s_Loads = new double[s_kw + 1];

            sample(ref s_wt, ref s_wtp);

            for (iel = 1; iel <= sL_Nos; iel++)
            {
                s_km = new double[5, 5];
                s_kkm = new double[5, 5];
                for (int j = 1; j <= 4; j++)
                    s_g[j] = s_xykm[j, iel];
                s_fa = BeamA[iel - 1, 2];
                s_fb = BeamA[iel, 2];
                s_ra = BeamA[iel - 1, 1];
                s_rb = BeamA[iel, 1];

                for (int i = 1; i <= NIP; i++)
                {
                    // Maps the Gauss coordinate in [-1,1] to a distance 0..ds along the element,
                    // and the next two lines interpolate BeamA values linearly; coordinate 0 gives
                    // the midpoint and the mean of the two end values.
                    s_el = s_ds[iel] * 0.5 * (s_wt[i, 1] + 1.0f);
                    s_fn = s_el / s_ds[iel] * (s_fb - s_fa) + s_fa;
                    s_rn = s_el / s_ds[iel] * (s_rb - s_ra) + s_ra;

                    fmbeam(ref s_der2, ref s_fun, s_wt, i, s_ds[iel]);

                    for (int j = 1; j <= 4; j++)
                    {
                        for (int k = 1; k <= 4; k++)
                        {
                            // The foundation term multiplies shape values by the Jacobian ds/2.
                            // The bending term uses second derivatives with respect to the Gauss
                            // coordinate, so the chain rule gives (2/ds)^4 times ds/2, which is
                            // 8/ds^3.
                            s_mas[j, k] = s_fun[j] * s_fun[k] * s_wtp[i] * 0.5 * s_ds[iel] * s_fn;
                            s_tem[j, k] = s_der2[j] * s_der2[k] * s_wtp[i] * 8.0f * s_rn / Math.Pow(s_ds[iel], 3);
                            s_kkm[j, k] = s_kkm[j, k] + s_mas[j, k];
                            s_km[j, k] = s_km[j, k] + s_tem[j, k];
                        }
                    }
                }

                for (int j = 1; j <= 4; j++)
                {
                    for (int k = 1; k <= 4; k++)
                    {
                        // The combined element matrix is kept per element so end actions can be
                        // recovered after the solve.
                        s_km[j, k] = s_km[j, k] + s_kkm[j, k];
                        s_xykmr[j, k, iel] = s_km[j, k];
                    }
                }

                formkv(ref s_v, s_km, s_g, s_kw, iel);
            }

            // Each LoadA column is one loaded node: row 0 holds its 1-based node number, row 1 the
            // value at its deflection freedom and row 2 the value at its rotation freedom with the
            // sign flipped. Values are assigned rather than added, so a node listed twice keeps
            // only its last entry.
            if (Loaded_Nodes != 0)
            {
                for (int j = 0; j < Loaded_Nodes; j++)
                {
                    int s_k = (int)LoadA[0, j];
                    s_Loads[s_nf[1, s_k]] = LoadA[1, j];
                    s_Loads[s_nf[2, s_k]] = -LoadA[2, j];
                }

            }

            // After bacsub, s_Loads holds the displacements, with deflections at odd indices and
            // rotations at even ones.
            banred(s_v, s_kw);
            Bo_EF = bacsub(s_v, s_Loads);


            if (Bo_EF)
            {
                for (iel = 1; iel <= sL_Nos; iel++)
                {
                    for (int j = 1; j <= 4; j++)
                    {
                        for (int k = 1; k <= 4; k++) s_km[j, k] = s_xykmr[j, k, iel];
                        s_g[j] = s_xykm[j, iel];
                        s_eld[j] = s_Loads[s_g[j]];
                    }
                    // Gives the element's end actions: [1] and [2] at the deflection and rotation
                    // freedoms of its first node, [3] and [4] at its second node.
                    s_B = MATMUL(s_km, s_eld);

                    // Each row takes its values from the element that starts at that node.
                    Resa[iel - 1, 2] = -s_B[2];
                    Resa[iel - 1, 3] = s_B[1];
                }
                // After the loop iel is sL_Nos+1, so the last node's row is filled from the far
                // end of the last element, with signs flipped to match the first-node convention;
                // with 2 elements this is row 2.
                Resa[iel - 1, 2] = s_B[4];
                Resa[iel - 1, 3] = -s_B[3];

                for (iel = 1; iel <= s_n_nels; iel++)
                {
                    Resa[iel - 1, 0] = BeamA[iel - 1, 0];
                    // Node k's deflection sits at freedom 2k-1.
                    Resa[iel - 1, 1] = s_Loads[2 * iel - 1];
                }
            }
            return Bo_EF;
        }





        /// <summary>
        /// Forms the 1-based product of rows 1..4 with the vector, leaving index 0 at zero.
        /// </summary>
        private static double[] MATMUL(double[,] s_a, double[] s_B)
        {
            int i, j, k;
            double s_total;
            int s_span_cols, s_span_rows;
            double[] s_MATMUL;

            s_span_cols = s_a.GetLength(1) - 1;
            s_span_rows = s_a.GetLength(0) - 1;
            s_MATMUL = new double[s_span_cols + 1];

            for (i = 1; i <= s_span_cols; i++)
            {
                for (k = 1; k <= s_span_rows; k++)
                {
                    s_total = 0.0;
                    for (j = 1; j <= s_span_cols; j++)
                        s_total = s_total + s_a[i, j] * s_B[j];
                    s_MATMUL[i] = s_total;
                }
            }
            return s_MATMUL;
        }

        /// <summary>
        /// Solves with the factor from banred by forward and then backward substitution,
        /// overwriting Loads with the solution. Lower entry (i,k) is read from index (i-k)*n_eqs+k.
        /// </summary>
        private static bool bacsub(double[] s_bk, double[] Loads)
        {
            bool ret_val = true;
            int l = 0, k = 0, m = 0,
                n = 0, i = 0, j = 0;
            int s_n_eqs = Loads.GetLength(0) - 1,
                s_kw = (s_bk.GetLength(0) - 1) / s_n_eqs - 1;
            double sum = 0;

            // A zero pivot makes this division infinite, which is caught for the later equations
            // below.
            Loads[1] = Loads[1] / s_bk[1];

            for (i = 2; i <= s_n_eqs; i++)
            {
                sum = Loads[i];
                j = i - 1;
                l = i - s_kw;

                if (l <= 0) l = 1;

                for (k = l; k <= j; k++)
                {
                    m = (i - k) * s_n_eqs + k;
                    sum = sum - s_bk[m] * Loads[k];
                }

                Loads[i] = sum / s_bk[i];

                // Stops with false, leaving Loads only partly solved.
                if (CalcIO.IsInfinityOrNaN(Loads[i]))
                {
                    ret_val = false;
                    break;
                }
            }

            if (ret_val)
            {
                // The back pass starts at the second-to-last equation, because the last unknown is
                // already final after the forward pass.
                for (i = 2; i <= s_n_eqs; i++)
                {
                    j = s_n_eqs - i + 1;
                    sum = 0;

                    n = j + 1;
                    l = j + s_kw;

                    if (l - s_n_eqs > 0)
                        l = s_n_eqs;

                    for (k = n; k <= l; k++)
                    {
                        m = (k - j) * s_n_eqs + j;
                        sum = sum + s_bk[m] * Loads[k];

                        if (CalcIO.IsInfinityOrNaN(sum))
                        {
                            ret_val = false;
                            break;
                        }
                    }

                    Loads[j] = Loads[j] - sum / s_bk[j];
                }
            }

            return ret_val;
        }

        /// <summary>
        /// Factors the symmetric band in place: each entry (i,j) within the band, with i ≥ j, is
        /// reduced by products of earlier columns divided by their pivots. The diagonal ends as the
        /// pivots and off-diagonal entries as L times the pivot, the form bacsub expects. Column 1
        /// needs no reduction.
        /// </summary>
        private static void banred(double[] s_bk, int n)
        {
            int j, jj, k, kk, i, k1, l, jl, il;
            int EQ_Nos, s_kw;
            double sum;

            EQ_Nos = s_bk.GetLength(0) - 1;
            s_kw = (EQ_Nos) / n - 1;

            for (j = 2; j <= n; j++)
            {
                jj = j - 1;
                k = jj + s_kw + 1;

                // Keeps the last row inside the equation count near the end of the matrix.
                if (k - n > 0) k = n;

                for (i = j; i <= k; i++)
                {
                    k1 = (i - j) * n + j;
                    sum = s_bk[k1];
                    kk = i - s_kw;

                    if (kk <= 0) kk = 1;
                    if (kk - jj <= 0)
                    {
                        for (l = kk; l <= jj; l++)
                        {
                            jl = (j - l) * n + l;
                            il = (i - l) * n + l;
                            sum = sum - s_bk[jl] * s_bk[il] / s_bk[l];
                        }
                    }
                    s_bk[k1] = sum;
                }
            }

        }

        /// <summary>
        /// Adds only entries with g[j] ≥ g[i], the upper half of the symmetric matrix. ju-1 picks
        /// the diagonal and g[i] the place on it; with n 6, g[i] 3 and g[j] 5 the entry goes to
        /// 6*2+3 = 15. Zero freedom numbers are skipped.
        /// </summary>
        private static void formkv(ref double[] s_bk, double[,] s_km, int[] s_g, int n, int iel)
        {
            int s_kdof;
            int i, j;
            int s_j1, s_ju;

            s_kdof = s_km.GetLength(0) - 1;

            for (i = 1; i <= s_kdof; i++)
            {
                if (s_g[i] != 0)
                {
                    for (j = 1; j <= s_kdof; j++)
                    {
                        if (s_g[j] != 0)
                        {
                            s_ju = s_g[j] - s_g[i] + 1;
                            if (s_ju - 1 >= 0)
                            {
                                s_j1 = n * (s_ju - 1) + s_g[i];
                                s_bk[s_j1] = s_bk[s_j1] + s_km[i, j];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cubic Hermite shape functions of the Gauss coordinate r, with the slope functions scaled
        /// by ell, and their second derivatives with respect to r. At r = -1, s_fun[1] is 1 and the
        /// others are 0.
        /// </summary>
        private static void fmbeam(ref double[] s_der2, ref double[] s_fun, double[,] s_points, int i, double ell)
        {
            double r, r2, r3;

            r = s_points[i, 1];
            r2 = r * r;
            r3 = r2 * r;

            s_fun[1] = 0.25f * (r3 - 3.0f * r + 2.0f);
            s_fun[2] = 0.125f * ell * (r3 - r2 - r + 1.0f);
            s_fun[3] = 0.25f * (-r3 + 3.0f * r + 2.0f);
            s_fun[4] = 0.125f * ell * (r3 + r2 - r - 1.0f);

            s_der2[1] = 1.5f * r;
            s_der2[2] = 0.25f * ell * (3.0f * r - 1.0f);
            s_der2[3] = -1.5f * r;
            s_der2[4] = 0.25f * ell * (3.0f * r + 1.0f);
        }

        /// <summary>
        /// Fills Gauss-Legendre points in column 1 and their weights for rows-1 points, symmetric
        /// about 0, with the weights summing to 2.
        /// </summary>
        private static void sample(ref double[,] s_s, ref double[] s_wt)
        {
            double s_g1, s_g2;
            int n;
            double[] lg2, lg3;
            s_g1 = 1.0f / Math.Sqrt(3.0f); //2-pt Gauss locations
            s_g2 = 0.2 * Math.Sqrt(15.0); //3-pt Gauss locations 
            n = s_s.GetLength(0) - 1;
            lg2 = new double[4] { 0.0, 5.0 / 9.0, 8.0 / 9.0, 5.0 / 9.0 };
            lg3 = new double[10];

            for (int i = 1; i <= 7; i += 3)
            {
                lg3[i] = 5.0 / 9.0 * lg2[1];
                lg3[i + 1] = 8.0 / 9.0 * lg2[2];
                lg3[i + 2] = 5.0 / 9.0 * lg2[3];
            }

            switch (n)
            {
                case 1:
                    s_s[1, 1] = 0.0f;
                    s_wt[1] = 2.0f;
                    break;

                case 2:
                    s_s[1, 1] = s_g1;
                    s_s[2, 1] = -s_s[1, 1];
                    s_wt[1] = 1.0f;
                    s_wt[2] = 1.0f;
                    break;

                case 3:
                    s_s[1, 1] = s_g2;
                    s_s[2, 1] = 0.0f;
                    s_s[3, 1] = -s_s[1, 1];

                    // For 3 points the caller's weight array is replaced by lg2 through ref; its
                    // length of 4 matches NIP+1.
                    s_wt = lg2;
                    break;

                case 4:
                    s_s[1, 1] = 0.861136311594053;
                    s_s[2, 1] = 0.339981043584856;
                    s_s[3, 1] = -s_s[2, 1];
                    s_s[4, 1] = -s_s[1, 1];

                    s_wt[1] = 0.347854845137454;
                    s_wt[2] = 0.652145154862546;
                    s_wt[3] = s_wt[2];
                    s_wt[4] = s_wt[1];
                    break;

                case 5:
                    s_s[1, 1] = 0.906179845938664;
                    s_s[2, 1] = 0.538469310105683;
                    s_s[3, 1] = 0.0f;
                    s_s[4, 1] = -s_s[2, 1];
                    s_s[5, 1] = -s_s[1, 1];

                    s_wt[1] = 0.236926885056189;
                    s_wt[2] = 0.478628670499366;
                    s_wt[3] = 0.568888888888889;
                    s_wt[4] = s_wt[2];
                    s_wt[5] = s_wt[1];
                    break;

                case 6:
                    s_s[1, 1] = 0.932469514203152;
                    s_s[2, 1] = 0.661209386466265;
                    s_s[3, 1] = 0.238619186083197;
                    s_s[4, 1] = -s_s[3, 1];
                    s_s[5, 1] = -s_s[2, 1];
                    s_s[6, 1] = -s_s[1, 1];

                    s_wt[1] = 0.17132449237917;
                    s_wt[2] = 0.360761573048139;
                    s_wt[3] = 0.467913934572691;
                    s_wt[4] = s_wt[3];
                    s_wt[5] = s_wt[2];
                    s_wt[6] = s_wt[1];
                    break;
            }
        }

        /// <summary>
        /// Index 0 is set to int.MaxValue so Min skips the unused slot, then reset to 0. The result
        /// is the largest minus the smallest freedom number, or 0 when any number is 0.
        /// </summary>
        private static int bandwidth(int[] s_g)
        {
            int j, k = 0, l, m;

            j = (from int g in s_g select g).Cast<int>().Max();
            s_g[0] = int.MaxValue;
            l = (from int g in s_g select g).Cast<int>().Min();
            s_g[0] = 0;
            if (l > 0) { k = j - l; }

            m = k;

            return m;
        }

        /// <summary>
        /// Copies the freedom numbers of the element's nodes into g in node order, l per node;
        /// nodes 2 and 3 with two freedoms each give 3, 4, 5, 6.
        /// </summary>
        private static void num_to_g(int[] s_num, int[,] s_nf, ref int[] s_g, int ndof)
        {
            int s_k = 0;
            int i;
            int l = s_nf.GetLength(0) - 1;
            int j;
            int n = s_num.GetLength(0) - 1;
            for (j = 1; j <= n; j++)
            {
                s_k = j * l;
                for (i = 1; i <= l; i++)
                    s_g[s_k - l + i] = s_nf[i, s_num[j]];
            }
        }

        /// <summary>
        /// The node pair is iel and iel+1. BoEF starts iel at 1, so coordinates continue from the
        /// previous call's end point stored in s_coord, starting from 0.
        /// </summary>
        private static void geometry_2l(int iel, double ell, ref double[,] s_coord, int[] s_num)
        {
            s_num[1] = iel;
            s_num[2] = iel + 1;

            if (iel == 0)
            {
                s_coord[1, 1] = 0.0f;
                s_coord[2, 1] = ell;
            }
            else
            {
                s_coord[1, 1] = s_coord[2, 1];
                s_coord[2, 1] = s_coord[2, 1] + ell;
            }
        }

        /// <summary>
        /// Replaces each nonzero entry with the next equation number, node by node and freedom by
        /// freedom within a node, while zeros stay 0; 3 free nodes become (1,2), (3,4), (5,6).
        /// </summary>
        private static void formnf(ref int[,] s_nf)
        {
            int l;
            int k;
            int j;
            int n;
            int m;
            l = 0;
            n = s_nf.GetLength(1);
            m = s_nf.GetLength(0);

            for (k = 1; k < n; k++)
            {
                for (j = 1; j < m; j++)
                {
                    if (s_nf[j, k] != 0)
                    {
                        l = l + 1;
                        s_nf[j, k] = l;
                    }
                }
            }
        }
    }

}
