// Stand-in for Unity Ads: main_menu names the namespace and calls nothing in it.
namespace UnityEngine.Advertisements
{
}
