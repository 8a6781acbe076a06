// Stand-in for WPF's Ribbon control (System.Windows.Controls.Ribbon), which the shell form declares as a field
// and never creates or shows. WPF doesn't run under Mono, whose loader needs every field's type, so the type is
// compiled into the program in place of the framework's.
namespace System.Windows.Controls.Ribbon
{
	public class Ribbon
	{
	}
}
