// Stand-in for Unity's KeyCode (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    // The values are Unity's.
    public enum KeyCode
    {
        Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323
    }
}
