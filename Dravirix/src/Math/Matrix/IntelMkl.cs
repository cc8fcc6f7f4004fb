/*
 * Declares native entry points for matrix multiplication, LU factorization and inversion, in real
 * and complex form, bound to two native library files. Both classes expose the same signatures, so
 * a caller can switch between them without changing arguments. To invert, a caller runs a GETRF
 * routine on a matrix and then GETRI on the same array with the same pivot array, because GETRI
 * reads the LU factors and pivots that GETRF leaves behind.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Dravirix.Math.Matrix
{
    /// <summary>
    /// Binds to mkl32.dll. The gemm routines follow the C interface and take scalars by value,
    /// except complex alpha and beta, which go by reference because that interface expects
    /// pointers. They compute C = alpha·op(A)·op(B) + beta·C, so c is marshalled both ways and its
    /// prior contents matter unless beta is zero. The uppercase routines follow the Fortran
    /// convention, so every scalar, including sizes and leading dimensions, goes by ref. Their info
    /// value returns the status: zero on success, negative for a bad argument, positive when a
    /// pivot is exactly zero.
    /// </summary>
    [SuppressUnmanagedCodeSecurityAttribute()]
    internal static class IntelMkl32
    {
        // Intel MKL library name
        private const string DllName = "mkl32.dll";

        // BLAS Level 3
        [DllImport(DllName, EntryPoint = "cblas_zgemm", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void cblas_zgemm(BlasOrderType order, BlasTransType transA, BlasTransType transB, int m, int n, int k, ref Complex alpha, Complex[] a, int lda, Complex[] b, int ldb, ref Complex beta, [Out, In] Complex[] c, int ldc);

        // BLAS Level 3
        [DllImport(DllName, EntryPoint = "cblas_dgemm", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void cblas_dgemm(BlasOrderType order, BlasTransType transA, BlasTransType transB, int m, int n, int k, double alpha, double[] a, int lda, double[] b, int ldb, double beta, [Out, In] double[] c, int ldc);

        // DGETRF
        [DllImport(DllName, EntryPoint = "DGETRF", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void DGETRF(ref int m, ref int n, [Out, In] double[] a, ref int lda, [Out, In] int[] ipiv, ref int info);

        // DGETRI
        [DllImport(DllName, EntryPoint = "DGETRI", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void DGETRI(ref int n, [Out, In] double[] a, ref int lda, int[] ipiv, [Out, In] double[] work, ref int lwork, ref int info);

        // ZGETRF
        [DllImport(DllName, EntryPoint = "ZGETRF", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void ZGETRF(ref int m, ref int n, [Out, In] Complex[] a, ref int lda, [Out, In] int[] ipiv, ref int info);

        // ZGETRI
        [DllImport(DllName, EntryPoint = "ZGETRI", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void ZGETRI(ref int n, [Out, In] Complex[] a, ref int lda, int[] ipiv, [Out, In] Complex[] work, ref int lwork, ref int info);
    }

    /// <summary>
    /// Declares the same routines, bound to mkl64.dll. The security attribute skips the runtime
    /// permission check on each native call. ExactSpelling stops the marshaller from trying
    /// suffixed name variants, so each entry point must match an exported name exactly. For GETRI,
    /// a first call with lwork set to -1 is the standard workspace query and leaves the optimal
    /// size in work[0].
    /// </summary>
    [SuppressUnmanagedCodeSecurityAttribute()]
    internal static class IntelMkl64
    {
        // Intel MKL library name
        private const string DllName = "mkl64.dll";

        // BLAS Level 3
        [DllImport(DllName, EntryPoint = "cblas_zgemm", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void cblas_zgemm(BlasOrderType order, BlasTransType transA, BlasTransType transB, int m, int n, int k, ref Complex alpha, Complex[] a, int lda, Complex[] b, int ldb, ref Complex beta, [Out, In] Complex[] c, int ldc);

        // BLAS Level 3
        [DllImport(DllName, EntryPoint = "cblas_dgemm", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void cblas_dgemm(BlasOrderType order, BlasTransType transA, BlasTransType transB, int m, int n, int k, double alpha, double[] a, int lda, double[] b, int ldb, double beta, [Out, In] double[] c, int ldc);

        // DGETRF
        [DllImport(DllName, EntryPoint = "DGETRF", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void DGETRF(ref int m, ref int n, [Out, In] double[] a, ref int lda, [Out, In] int[] ipiv, ref int info);

        // DGETRI
        [DllImport(DllName, EntryPoint = "DGETRI", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void DGETRI(ref int n, [Out, In] double[] a, ref int lda, int[] ipiv, [Out, In] double[] work, ref int lwork, ref int info);

        // ZGETRF
        [DllImport(DllName, EntryPoint = "ZGETRF", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void ZGETRF(ref int m, ref int n, [Out, In] Complex[] a, ref int lda, [Out, In] int[] ipiv, ref int info);

        // ZGETRI
        [DllImport(DllName, EntryPoint = "ZGETRI", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        internal static extern void ZGETRI(ref int n, [Out, In] Complex[] a, ref int lda, int[] ipiv, [Out, In] Complex[] work, ref int lwork, ref int info);
    }
}
