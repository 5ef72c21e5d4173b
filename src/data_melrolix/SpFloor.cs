/*
 * Parses one special-floor row of id, name, explanation, required store level and flag bits. Check
 * tests those bits by passing flag_ and the asked flag to BitUtil.Check.
 */
using bririlin.unity.util;
using java.lang;

namespace data_melrolix
{
    /*
     * 特設フロア sp_floor.txt の1行
     */
    public class SpFloor
    {
        public int id_;
        public string name_;
        public string explain_;
        public int store_lv_;
        public int flag_;

        public SpFloor(int index, string csv)
        {
            // id,name,explain,store_lv,flag
            string[] s = StringUtil.Split(csv, ",");
            id_ = JInteger.ParseInt(s[0]);
            name_ = s[1];
            explain_ = s[2];
            store_lv_ = JInteger.ParseInt(s[3]);
            flag_ = JInteger.ParseInt(s[4]);
        }
        public bool Check(int flag)
        {
            return BitUtil.Check(flag_, flag);
        }
    }
}
