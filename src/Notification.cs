/// <summary>
/// Holds a notification's text together with an integer icon value, both set by the constructor.
/// </summary>
internal class Notification
{
    public string text;
    public int icon;

    public Notification(string text, int icon)
    {
        this.text = text;
        this.icon = icon;
    }
}
