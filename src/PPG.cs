/*
 * The girls, with None first; the global alias lets DRAREBEX name this same enum.
 */
global using DRAREBEX = PPG;

public enum PPG
{
    None,
    Blossom,
    Bubbles,
    Buttercup
}
