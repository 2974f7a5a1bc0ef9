// Designer partial of Admin_ImportTAFile (site/Admin/ImportTAFile.aspx):
// the controls of the markup that the code-behind uses.
// None here: src/ImportTAFile.aspx.cs declares every control it uses itself (region "Page Fields").
public partial class Admin_ImportTAFile
{
}
