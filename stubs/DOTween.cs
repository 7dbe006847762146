// Stand-in for the DOTween tweening library: two scripts import DG.Tweening and use nothing from it,
// so the namespace alone, compiled together with src/, is all it takes.
namespace DG.Tweening
{
}
