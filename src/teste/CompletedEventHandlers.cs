using System.CodeDom.Compiler;

namespace teste
{
    [GeneratedCode("System.Web.Services", "4.6.1038.0")]
    public delegate void DownloadComponentUpdateCompletedEventHandler(object sender, DownloadComponentUpdateCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.6.1038.0")]
    public delegate void GetCustomerNameCompletedEventHandler(object sender, GetCustomerNameCompletedEventArgs e);
}
