/*
 * Parses one purchasable service row and tests its flag bits. param_ is an index into
 * ChipModel.param_ and value_ is the amount added there, so param_ 4 targets the price slot that
 * ChipModel fills from its column 9.
 */
using bririlin.unity.util;
using java.lang;

namespace data_melrolix
{
    /*
     * サービス service.txt の1行
     */
    public class Service
    {
        public int id_;
        public string name_;
        public string explain_;
        public int buy_price_;
        public int challenge_difficult_;
        public int flag_;
        public int param_;//上げるパラメータ (ChipModel.param_の添字)
        public int value_;//上げる量

        public Service(int index, string csv)
        {
            // id,name,explain,buy_price,challenge_difficult,flag,param,value
            string[] s = StringUtil.Split(csv, ",");
            id_ = JInteger.ParseInt(s[0]);
            name_ = s[1];
            explain_ = s[2];
            buy_price_ = JInteger.ParseInt(s[3]);
            challenge_difficult_ = JInteger.ParseInt(s[4]);
            flag_ = JInteger.ParseInt(s[5]);
            param_ = JInteger.ParseInt(s[6]);
            value_ = JInteger.ParseInt(s[7]);
        }
        public bool Check(int flag)
        {
            // The check hands this row's flag_ and the asked flag to BitUtil.Check.
            return BitUtil.Check(flag_, flag);
        }
    }
}
