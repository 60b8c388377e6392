/// <summary>
/// A wiki button and the index of its content in StaticBaseInformation.
/// </summary>
[System.Serializable]
public class ElementBaseContent
{
    public I_GUI_Button button;
    public int indexInSBI;

    public ElementBaseContent(I_GUI_Button button, int indexInSBI)
    {
        this.button = button;
        this.indexInSBI = indexInSBI;
    }
}
