/*
 * A store product: its key in the store and its price text.
 */
public class IapInfor
{
    public string Key;
    public string Price;

    public IapInfor(string key, string price)
    {
        Key = key;
        Price = price;
    }
}
