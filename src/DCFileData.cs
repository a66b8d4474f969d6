/// <summary>
/// A named file body held in DCFileManager's cache.
/// </summary>
public class DCFileData
{
    private string fileName;

    public object FileBody { get; set; }

    public DCFileData(string fileName, object fileBody)
    {
        this.fileName = fileName;
        FileBody = fileBody;
    }
}
