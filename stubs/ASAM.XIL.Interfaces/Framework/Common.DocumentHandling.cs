// Stand-in for the ASAM XIL framework interfaces (declarations only).

namespace ASAM.XIL.Interfaces.Framework.Common.DocumentHandling
{
    public interface IFrameworkDocumentManager
    {
        string FileName { get; set; }

        string Type { get; set; }

        string Version { get; }
    }
}
