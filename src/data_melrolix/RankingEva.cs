/*
 * Parses one row of department-store rank criteria, where the row number is the rank. Income,
 * quality, topic and older evaluation each get a {min, max} pair from two adjacent columns, and
 * the last four columns are the monthly rank-up conditions. The two static debug flags are shared
 * by all rows and start at 0.
 */
using bririlin.unity.util;
using java.lang;

namespace data_melrolix
{
    /*
     * デパートランクごとの評価基準 ranking_eva.txt の1行 (行番号 = ランク)
     */
    public class RankingEva
    {
        public static int FLG_RANKING_WIN = 0;//デバッグ用 1で必ず勝つ
        public static int FLG_MONTH_RANK_WIN = 0;//デバッグ用 1で必ずランクアップ条件を満たす
        public int[] eva_income_;//[0]:最小 [1]:最大
        public int[] eva_quality;
        public int[] eva_topic;
        public int[] eva_older;
        public int monthRankUp_term_income;
        public int monthRankUp_term_tenantRootNum;
        public int monthRankUp_term_regularNum;
        public int monthRankUp_term_tenantId;

        public RankingEva(int index, string csv)
        {
            // income_min,income_max,quality_min,quality_max,topic_min,topic_max,older_min,older_max,term_income,term_tenant_num,term_regular_num,term_tenant_id
            string[] s = StringUtil.Split(csv, ",");
            // "100,500,..." gives eva_income_ {100, 500}. The pairs are stored exactly as read,
            // with no ordering check between min and max.
            eva_income_ = new int[] { JInteger.ParseInt(s[0]), JInteger.ParseInt(s[1]) };
            eva_quality = new int[] { JInteger.ParseInt(s[2]), JInteger.ParseInt(s[3]) };
            eva_topic = new int[] { JInteger.ParseInt(s[4]), JInteger.ParseInt(s[5]) };
            eva_older = new int[] { JInteger.ParseInt(s[6]), JInteger.ParseInt(s[7]) };
            monthRankUp_term_income = JInteger.ParseInt(s[8]);
            monthRankUp_term_tenantRootNum = JInteger.ParseInt(s[9]);
            monthRankUp_term_regularNum = JInteger.ParseInt(s[10]);
            monthRankUp_term_tenantId = JInteger.ParseInt(s[11]);
        }
    }
}
