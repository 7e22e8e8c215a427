// Stand-in for the third-party skinning library Sunisoft.IrisSkin, which no package registry
// serves. It only holds the members that MainForm sets; it draws nothing, so the windows keep
// the plain look of the platform.
using System.ComponentModel;
using System.IO;

namespace Sunisoft.IrisSkin
{
	public class SkinEngine : Component
	{
		public SkinEngine(Component component)
		{
		}

		public string SerialNumber { get; set; }

		public string SkinFile { get; set; }

		public Stream SkinStreamMain { get; set; }
	}
}
