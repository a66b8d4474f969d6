/// <summary>
/// A named file body held in DCFileManager's cache.
/// </summary>
public class DCFileData
{
    public object FileBody { get; set; }

    public DCFileData(string fileName, object fileBody)
    {
        FileBody = fileBody;
    }
}
