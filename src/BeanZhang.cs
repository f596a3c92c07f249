using System.Collections.Generic;

// Saved state of one chapter: -1 locked, 0 open.
public class BeanZhang
{
    public int state;
    public List<BeanGuan> guan = new List<BeanGuan>();
}
