// Stand-in for the ArabicSupport and UnityStandardAssets.CrossPlatformInput namespaces, which the
// scripts name in `using` only: each holds one internal placeholder so that the namespace exists.
namespace ArabicSupport
{
	internal class ArabicSupportPlaceholder
	{
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	internal class CrossPlatformInputPlaceholder
	{
	}
}
