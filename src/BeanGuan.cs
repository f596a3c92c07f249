// Saved state of one level: -1 locked, 0 open, 1..3 stars.
public class BeanGuan
{
    public int state;
}
