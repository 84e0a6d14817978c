// Stand-in for DOTween (DG.Tweening, asset-store plug-in). src only imports the namespace
// (CHeartManager, CHoneyBlock, Popup_KaKaoSupport and three CSpine* managers) and calls nothing
// from it, so the namespace is declared and holds no types.
namespace DG.Tweening
{
}
