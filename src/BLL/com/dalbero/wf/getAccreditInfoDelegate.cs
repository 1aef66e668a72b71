using System.Web.Services;

namespace BLL.com.dalbero.wf
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public delegate void getAccreditInfoCompletedEventHandler(object sender, getAccreditInfoCompletedEventArgs e);
}
