using System;
using System.Data;
using BLL.CS;
using CommonFuns;
using Websharp.Base;

namespace BLL.TalneDor
{
    /// <summary>
    /// The sign-off of a request: its sign nodes (table signnodes) are signed in SeqNo order. The
    /// assigner appends the nodes and completes the assignment (UnderSign); each signer signs his node
    /// in turn, and when every node is signed (or appended) the request goes on to its stations
    /// (WaitDispatchStation). A refusal sends it back to the assigner (WaitAssignSignFlow).
    /// </summary>
    public class SignFLow
    {
        private string _ReqNo;
        private SignNode[] _SignNodes;

        public SignFLow(string ReqNo)
        {
            _ReqNo = ReqNo;
            Load();
        }

        private void Load()
        {
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("@reqno", _ReqNo);
            DataTable dt = new csRequest().DBConn.ExecuteDataset(CommandType.Text, "select seqno from signnodes where reqno=@reqno order by seqno", param).Tables[0];
            _SignNodes = new SignNode[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                _SignNodes[i] = new SignNode(_ReqNo, Convert.ToInt32(dt.Rows[i]["seqno"]));
            }
        }

        /// <summary>
        /// True when the request has sign nodes, none waits to be signed and the last one was not
        /// refused (a refusal ends its round; the nodes appended after it make the next round).
        /// </summary>
        public bool IsAllCompleted
        {
            get
            {
                if (_SignNodes.Length == 0 || CurrentNode != null)
                    return false;
                return _SignNodes[_SignNodes.Length - 1].SignAction != SignNode.ESignAction.Refused;
            }
        }

        /// <summary>The first node waiting to be signed, or null.</summary>
        private SignNode CurrentNode
        {
            get
            {
                foreach (SignNode node in _SignNodes)
                {
                    if (node.SignAction == SignNode.ESignAction.unSigned)
                        return node;
                }
                return null;
            }
        }

        /// <summary>The current node, which must be the operator's.</summary>
        private SignNode CurrentNodeOf(string OperatorID)
        {
            SignNode node = CurrentNode;
            if (node == null || !string.Equals(node.Signer, OperatorID, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("[ReqNo:" + _ReqNo + "]" + OperatorID + " is not the current signer.");
            }
            return node;
        }

        private void SaveAction(SignNode node, SignNode.ESignAction action, string remark, INetTracer netTracer, string OperatorID)
        {
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("@reqno", _ReqNo);
            param.Add("@seqno", node.SeqNo);
            param.Add("@signaction", action);
            param.Add("@signremark", remark);
            param.Add("@signip", netTracer == null ? null : netTracer.IPAddress.ToString());
            param.Add("@signhost", netTracer == null ? null : netTracer.HostName);
            param.Add("@lasteditby", OperatorID);
            new csRequest().DBConn.ExecuteNonQuery(CommandType.Text,
                "update signnodes set signaction=@signaction, signremark=ifnull(@signremark, signremark), signip=@signip, signhost=@signhost, lasteditby=@lasteditby, lasteditdt=getdate() where reqno=@reqno and seqno=@seqno", param);
            BasicInfo.InsertReqLog(_ReqNo, "Sign" + action, SignNode.ESignLevelKey(node.SignLevel) + ":" + OperatorID, OperatorID);
            Load();
        }

        /// <summary>The operator signs his node; the last signature sends the request on to its stations.</summary>
        public void Sign(ref BasicInfo basicInfo, string OperatorID, INetTracer netTracer)
        {
            SaveAction(CurrentNodeOf(OperatorID), SignNode.ESignAction.Signed, null, netTracer, OperatorID);
            if (IsAllCompleted)
            {
                basicInfo.SetStatus(BasicInfo.EStatus.WaitDispatchStation, OperatorID);
            }
            else
            {
                basicInfo.Signer = CurrentNode.Signer;
                basicInfo.Update(OperatorID);
            }
        }

        /// <summary>The operator refuses with a reason; the request goes back to its assigner.</summary>
        public void Refuse(string Reason, string OperatorID)
        {
            SaveAction(CurrentNodeOf(OperatorID), SignNode.ESignAction.Refused, Reason, null, OperatorID);
            new BasicInfo(_ReqNo).SetStatus(BasicInfo.EStatus.WaitAssignSignFlow, OperatorID);
        }

        /// <summary>The operator marks his node appended, with a remark; the nodes he appended sign after.</summary>
        public void Append(string SignRemark, string OperatorID)
        {
            SaveAction(CurrentNodeOf(OperatorID), SignNode.ESignAction.Appended, SignRemark, null, OperatorID);
            if (CurrentNode != null)
            {
                BasicInfo basicInfo = new BasicInfo(_ReqNo);
                basicInfo.Signer = CurrentNode.Signer;
                basicInfo.Update(OperatorID);
            }
        }

        /// <summary>Adds a node to sign after the present ones.</summary>
        public void Append(SignNode NewNode, string OperatorID)
        {
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("@reqno", _ReqNo);
            param.Add("@stationid", NewNode.StationID);
            param.Add("@signer", NewNode.Signer);
            param.Add("@signlevel", NewNode.SignLevel);
            param.Add("@signaction", SignNode.ESignAction.unSigned);
            param.Add("@signremark", NewNode.SignRemark);
            param.Add("@lasteditby", OperatorID);
            new csRequest().DBConn.ExecuteNonQuery(CommandType.Text,
                "insert into signnodes (reqno, seqno, stationid, signer, signlevel, signaction, signremark, lasteditby, lasteditdt) " +
                "select @reqno, ifnull(max(seqno), 0) + 1, @stationid, @signer, @signlevel, @signaction, @signremark, @lasteditby, getdate() from signnodes where reqno=@reqno", param);
            BasicInfo.InsertReqLog(_ReqNo, "AppendSigner", SignNode.ESignLevelKey(NewNode.SignLevel) + ":" + NewNode.Signer, OperatorID);
            Load();
        }

        /// <summary>The assigner has appended the nodes: the request goes to its first signer (UnderSign).</summary>
        public void CompleteAssign(ref BasicInfo basicInfo, string OperatorID, string ActionStation)
        {
            SignNode node = CurrentNode;
            if (node == null)
            {
                throw new Exception("[ReqNo:" + _ReqNo + "]No sign node is waiting to be signed.");
            }
            basicInfo.NextStationID = ActionStation;
            basicInfo.Signer = node.Signer;
            basicInfo.SetStatus(BasicInfo.EStatus.UnderSign, OperatorID);
        }

        /// <summary>Records the station that acts next on the request.</summary>
        public void SetNextStation(ref BasicInfo basicInfo, string FromStationID, string ToStationID, string OperatorID)
        {
            basicInfo.NextStationID = ToStationID;
            BasicInfo.InsertReqLog(_ReqNo, "SetNextStation", FromStationID + "->" + ToStationID, OperatorID);
            basicInfo.Update(OperatorID);
        }

        /// <summary>Makes the station the request's current (dispatch) station.</summary>
        public void SetCurrentStation(ref BasicInfo basicInfo, string FromStationID, string StationID, string OperatorID)
        {
            basicInfo.CurrentStationID = new string[] { StationID };
            BasicInfo.InsertReqLog(_ReqNo, "SetCurrentStation", FromStationID + "->" + StationID, OperatorID);
            basicInfo.Update(OperatorID);
        }
    }
}
