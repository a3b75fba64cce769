// Stand-in for NPinyin (a pinyin library for .NET, not served here): initials and syllables of Chinese characters
// from a small table it ships, the 806 characters the project's files use (one reading each, without tones, from
// Debian's go-pinyin data). A character outside the table and any other character is passed on as it is.
using System.Collections.Generic;
using System.Text;

namespace NPinyin
{
    public static class Pinyin
    {
        // "syllable characters|" ...
        const string Table =
            "an 安按案|ba 把|bai 白百败|ban 半板版般|bang 帮磅绑|bao 保包报薄|bei 倍北备背被贝|ben 本|bi 币必比避闭|bian 变编边遍|biao 标標表|bie 别|" +
            "bing 并柄|bo 播|bu 不布捕簿补部|cai 才菜采|can 参|cang 藏|cao 操槽|ce 侧册测|ceng 层|cha 差插查茶|chai 拆|chan 产|chang 尝常|" +
            "chao 超|cheng 乘成橙称程|chi 尺持齿|chong 充冲|chou 抽|chu 储出初处础触除|chuan 串传|chuang 创窗|chui 垂|chun 纯|chuo 戳|" +
            "ci 次此磁词|cong 从|cu 粗|cuan 篡|cun 存寸|cuo 错|da 大打答达|dai 代带待|dan 但单弹淡|dang 当档|dao 到导|de 得的|deng 等|" +
            "di 地底第递|dian 典点电靛|diao 掉调|ding 丁定订顶|dong 东动|dou 逗都|du 度独读|duan 断段端|dui 对|dun 顿|duo 多|e 额|er 二儿而|" +
            "fa 发法阀|fan 反范返|fang 放方访防|fei 非|fen 份分粉|feng 封风|fou 否|fu 副复富服符肤覆负赋附|gai 改盖该|gan 干橄|gang 杠|gao 告高|" +
            "ge 个割各格隔|gei 给|gen 根跟|geng 更|gong 供公功工|gou 勾够构狗|gu 固股|guan 关管观|guang 光|gui 归瑰规|gun 滚|guo 国果过|hai 海还|" +
            "han 函含汉|hao 号毫耗豪|he 何合和核褐|hei 黑|hen 很|heng 横衡|hong 红|hou 候后|hu 忽户|hua 划化画话|huan 换环缓|huang 黄|" +
            "hui 会回恢挥毁灰绘|huo 或活火获货|ji 几击即及圾基机激级继绩计记辑际集|jia 加夹家架|jian 件兼减剪建检渐监简见键间|jiang 将|jiao 交焦脚角较|" +
            "jie 截捷接界结节解阶|jin 仅今劲禁紧近进金|jing 京境径景晶精经静|jiu 就旧纠|ju 举具句局居据矩聚距锯|juan 卷|jue 决绝|jun 均|ka 卡|kai 开|kan 看|" +
            "kang 抗|kao 拷考靠|ke 刻可壳客|kong 控空|kou 口扣|ku 库|kua 跨|kuai 块快|kuan 宽款|kuang 况框|kuo 扩括|la 垃拉|lai 来赖|" +
            "lan 兰栏榄蓝览|le 了|lei 类|li 例历坜理离立里|lian 联连|liang 两量|lie 列|lin 临|ling 令另零|liu 六流浏留|lu 录滤率绿路|luo 络罗落|" +
            "lve 略|ma 吗码马|man 满|mei 枚梅每没玫|men 们|meng 盟|mi 密|mian 免眠面|miao 秒|ming 名命明|mo 末模默|mou 某|mu 幕母目|na 那|" +
            "nao 脑|nei 内|neng 能|ni 你拟|nian 年|niu 钮|pai 排|pan 判盘|pao 抛泡|pei 配|pi 匹批皮|pian 偏片|pin 品|ping 屏平|po 破|" +
            "pu 普铺|qi 企其启器期气起齐|qian 前浅签|qiang 强|qie 且切|qing 情擎清请轻青|qiu 求|qu 区去取|quan 全权|que 确|ran 染然|rang 让|" +
            "rao 扰|ren 任认|ri 日|rong 容|ru 入如|ruan 软|sai 赛|san 三散|se 色|sha 杀|shan 删|shang 上商尚|shao 少稍|she 舍设|" +
            "shen 审慎深申身|sheng 剩升声生|shi 事似使匙十失始实式时是示视识试适释|shou 手授收首|shu 属数束树殊竖输鼠|shua 刷|shuang 双|shui 水|shun 顺|" +
            "shuo 说|si 四死私|song 宋松送|sou 搜|su 素速|suan 算酸|sui 随|suo 所索缩锁|ta 他它|tai 台态|tao 套|te 特|ti 体剔提替题|tian 填天添|" +
            "tiao 条跳|tie 贴|ting 停厅|tong 同统通|tou 头投透|tu 图|tui 推退|tuo 托拖脱|wai 外|wan 万完|wang 网|wei 为位唯围委尾微未维|wen 文问|" +
            "weng 翁|wo 我|wu 五务无误|xi 息晰析系细西隙|xia 下|xian 先弦显现线闲限鲜|xiang 像向响想相箱详象项|xiao 小效校消销|xie 些写协斜|xin 信心新|" +
            "xing 刑型形性行|xiu 休修|xu 序续虚许需须|xuan 渲选|xue 学|xun 寻循询|ya 压雅|yan 延沿焰盐言颜验|yang 样|yao 要钥|ye 业也页|" +
            "yi 一义以依已意移议译|yin 印因引银隐|ying 应影硬英|yong 拥永用|you 优又友右有由|yu 与于余域语|yuan 元原员源缘远|yue 月阅|yun 允运|za 杂|" +
            "zai 再在载|zan 暂|zao 造|ze 则择|zeng 增|zhai 摘|zhan 占展站粘|zhang 长|zhao 找照|zhe 着者这|zhen 侦帧贞针|zheng 整正证|" +
            "zhi 之值制只址志执指支止直知置至致|zhong 中种终重钟|zhou 周轴|zhu 主住助注逐|zhua 抓|zhuan 转|zhuang 状装|zhui 缀追|zhun 准|zi 子字紫自资|" +
            "zong 总纵|zou 走|zu 组足阻|zui 最|zun 遵|zuo 作坐左|";
        static Dictionary<char, string> syllables;

        static string Syllable(char c)
        {
            if (syllables == null)
            {
                Dictionary<char, string> d = new Dictionary<char, string>();
                foreach (string entry in Table.Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = entry.Split(' ');
                    foreach (char ch in parts[1])
                        d[ch] = parts[0];
                }
                syllables = d;
            }
            string s;
            return syllables.TryGetValue(c, out s) ? s : null;
        }

        /// <summary> The first letters of the syllables, upper case ("北京" gives "BJ") </summary>
        public static string GetInitials(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                string s = Syllable(c);
                sb.Append(s == null ? c : char.ToUpperInvariant(s[0]));
            }
            return sb.ToString();
        }

        /// <summary> The syllables, each followed by a space ("北京" gives "bei jing ") </summary>
        public static string GetPinyin(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                string s = Syllable(c);
                if (s == null)
                    sb.Append(c);
                else
                    sb.Append(s).Append(' ');
            }
            return sb.ToString();
        }
    }
}
