/*
 * Builds a map from module codes to labels for the modules named in an underscore-separated
 * string. The constructor fills `_list`, a fixed table from module name to code. `AddDBCode` and
 * `AddDBCodeEx` each clear and refill the shared `_dic`, which `ModuleDIC` exposes, so `ModuleDIC`
 * should be read after one of them runs. The `Ex` variant also keeps only modules whose `NSMInfo`
 * flags are set in `nsm`, and adds the common entries only when some module passed.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;

namespace Melralia.ERPiU.DDMS
{
    public class Repository
    {
        /// <summary>
        /// Keyed by module code, valued by the module's label; stays null until the first `Add`
        /// call, and each call rebuilds it.
        /// </summary>
        private Dictionary<string, string> _dic;
        /// <summary>
        /// Maps module names to codes; it is not changed after the constructor.
        /// </summary>
        private Dictionary<string, string> _list;

        public Repository()
        {
            _list = new Dictionary<string, string>();
            _list["인사"] = "Human";
            _list["영업"] = "Sale";
            _list["구매자재"] = "Pur";
            _list["무역"] = "Trade";
            _list["AS"] = "AS";
            _list["EC"] = "EC";
            _list["EIS"] = "EIS";
            _list["원가"] = "Cost";
            _list["외주"] = "OutsideOrder";
            _list["회계"] = "Account";
            _list["연결"] = "CA";
            _list["규격형"] = "SD";
            _list["생산"] = "Prd";
            _list["품질"] = "qua";
            _list["프로젝트"] = "PM";
            _list["워크프로젝트"] = "WP";
        }

        /// <summary>
        /// Common entries go in first, so they are present even for an empty or unmatched string;
        /// for example "회계_제조" adds Account, the nine `jes` codes and the eight common entries.
        /// </summary>
        public void AddDBCode(string module)
        {
            if (_dic == null) _dic = new Dictionary<string, string>();
            _dic.Clear();

            // 공통 명칭 넣기
            _dic["Upgrade"] = "DB Script";
            _dic["shared"] = "시스템";
            _dic["Master"] = "기준";
            _dic["iUkjh"] = "서비스";
            _dic["bin"] = "BIN";
            _dic["UAdminAdv"] = "관리";
            _dic["Widget"] = "위젯";
            _dic["Guide"] = "가이드";

            // Tokens are not trimmed, so a name with spaces around it misses `_list` and is
            // skipped.
            string[] ps = module.Split('_');
            string[] jes = { "영업", "구매자재", "무역", "생산", "외주", "품질", "EC", "프로젝트", "워크프로젝트" };
            foreach (var p in ps)
            {
                // The "제조" token expands into every name in `jes` instead of being looked up
                // itself.
                if (p == "제조")
                {
                    foreach (var je in jes)
                    {
                        if (!_list.ContainsKey(je)) continue;
                        // Keys are codes, so a module named twice ends up as a single entry.
                        _dic[_list[je]] = je;
                    }
                    continue;
                }
                if (!_list.ContainsKey(p)) continue;
                var code = _list[p];
                _dic[code] = p;
            }
        }

        public void AddDBCodeEx(string module, NSMInfo nsm )
        {
            Dictionary<string, NSMInfo> nsmDic = new Dictionary<string, NSMInfo>();
            nsmDic["회계"] = NSMInfo.FI;
            nsmDic["인사"] = NSMInfo.HR;
            nsmDic["제조"] = NSMInfo.JE;
            nsmDic["연결"] = NSMInfo.CA;

            if (_dic == null) _dic = new Dictionary<string, string>();
            _dic.Clear();

            string[] ps = module.Split('_');
            string[] jes = { "영업", "구매자재", "무역", "생산", "외주", "품질", "EC", "프로젝트", "워크프로젝트" };
            foreach (var p in ps)
            {
                if (p == "제조")
                {
                    // All `JE` bits in `nsm` must be set for the group to be added.
                    if ((nsm & NSMInfo.JE) != NSMInfo.JE) continue;

                    foreach (var je in jes)
                    {
                        if (!_list.ContainsKey(je)) continue;
                        _dic[_list[je]] = je;
                    }
                    continue;
                }
                if (!_list.ContainsKey(p)) continue;

                // as, EIS, 원가, 규격형 모듈은 제조에 종속되어 있음
                if( p == "원가" || p == "규격형" || p == "EIS" || p == "AS" )
                {
                    if ((nsm & NSMInfo.JE) != NSMInfo.JE) continue;

                    string _modul = _list[p];
                    _dic[_modul] = p;
                }
                else
                {
                    if ((nsm & nsmDic[p]) != nsmDic[p]) continue;

                    string _modul = _list[p];
                    _dic[_modul] = p;
                }
            }

            //---------------------------------------------------------------------------------
            // 공통 모듈은 설치된 모듈에 종속되어 있음
            // 설치된 모듈이 없다면 공통 모듈을 패치하게 하지 않아야함
            //---------------------------------------------------------------------------------
            if (_dic.Count == 0) return;

            // 공통 명칭 넣기
            _dic["Upgrade"] = "DB Script";
            _dic["shared"] = "시스템";
            _dic["Master"] = "기준";
            _dic["iUkjh"] = "서비스";
            _dic["bin"] = "BIN";
            _dic["UAdminAdv"] = "관리";
            _dic["Widget"] = "위젯";
            _dic["Guide"] = "가이드";
        }

        /// <summary>
        /// Returns null before any `Add` call, and returns the same instance that later calls
        /// clear.
        /// </summary>
        public Dictionary<string, string> ModuleDIC
        {
            get { return _dic; }
        }
    }

}
