// Stand-in for Unity's UI namespace (UnityEngine.UI): GameManager.cs imports it and uses none of
// its types, so it is empty.
namespace UnityEngine.UI
{
}
