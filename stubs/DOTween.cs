// Stand-in for the DOTween library: UIMain and UISettelment name its namespace and call nothing in it.
namespace DG.Tweening { }
