/*
 * Parses one tenant model from an 18-column CSV line and answers flag checks and level-up
 * thresholds. The file's column order differs from param_: price, in column 9, is stored last.
 */
using bririlin.unity.util;
using java.lang;

namespace data_melrolix
{
    /*
     * テナント (建物) のモデルデータ tenant.txt の1行
     */
    public class ChipModel
    {
        public int id_;
        public string name_;
        public int type_;//0:店舗 1:通路 2:階段 3:エスカレーター 4:エレベーター 5:設備施設 6,7,8:特殊建物
        public int category_;//0:設備 1:店舗 2:特殊
        public int kind_;//0～4:売場の種類 5:設備建物 6:売場ではない
        public int size_yoko_;
        public int img_;
        public int build_cost_;
        public int[] upkeep_;
        public int[] param_;//0:品質 1:話題 2:接客 3:ロマン 4:客単価
        public int lvUp_;
        public int haveNum_;
        public int store_lv_;
        public int flag_;

        public ChipModel(int index, string csv)
        {
            // id,name,type,category,kind,size,img,build_cost,upkeep,price,quality,topic,serving,romance,lvup,have_num,store_lv,flag
            string[] s = StringUtil.Split(csv, ",");
            id_ = JInteger.ParseInt(s[0]);
            name_ = s[1];
            type_ = JInteger.ParseInt(s[2]);
            category_ = JInteger.ParseInt(s[3]);
            kind_ = JInteger.ParseInt(s[4]);
            size_yoko_ = JInteger.ParseInt(s[5]);
            img_ = JInteger.ParseInt(s[6]);
            build_cost_ = JInteger.ParseInt(s[7]);
            // upkeep_ always holds a single element, taken from column 8.
            upkeep_ = new int[] { JInteger.ParseInt(s[8]) };
            // For example, price 50, quality 3, topic 4, serving 5 and romance 6 give param_ {3,
            // 4, 5, 6, 50}, which keeps the indices named on param_ that Service.param_ points
            // into.
            param_ = new int[] { JInteger.ParseInt(s[10]), JInteger.ParseInt(s[11]), JInteger.ParseInt(s[12]), JInteger.ParseInt(s[13]), JInteger.ParseInt(s[9]) };
            lvUp_ = JInteger.ParseInt(s[14]);
            haveNum_ = JInteger.ParseInt(s[15]);
            store_lv_ = JInteger.ParseInt(s[16]);
            flag_ = JInteger.ParseInt(s[17]);
        }
        public bool Check(int flag)
        {
            return BitUtil.Check(flag_, flag);
        }
        // 次のレベルアップに必要な客数
        public int GetNumNextLvUp(int lv)
        {
            // The threshold grows linearly with level: with lvUp_ 30, level 0 needs 30 customers
            // and level 2 needs 90. There is no cap, so very large levels can overflow int.
            return lvUp_ * (lv + 1);
        }
    }
}
