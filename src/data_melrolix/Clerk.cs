/*
 * Parses one clerk row of id, name, image id, flag bits and salary, in that column order. Each
 * number goes through JInteger.ParseInt, and the name is kept as split.
 */
using bririlin.unity.util;
using java.lang;

namespace data_melrolix
{
    /*
     * 店員 clerk.txt の1行
     */
    public class Clerk
    {
        public int id_;
        public string name_;
        public int imgId_;
        public int flag_;
        public int salary_;

        public Clerk(int index, string csv)
        {
            // id,name,img,flag,salary
            string[] s = StringUtil.Split(csv, ",");
            id_ = JInteger.ParseInt(s[0]);
            name_ = s[1];
            imgId_ = JInteger.ParseInt(s[2]);
            flag_ = JInteger.ParseInt(s[3]);
            salary_ = JInteger.ParseInt(s[4]);
        }
    }
}
