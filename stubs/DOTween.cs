// Stand-in for DOTween: Jsonstring imports its namespace and calls none of it.
namespace DG.Tweening
{
}
