/*
 * Manages report roles, their rights and user-role links through Midefen.DAL.RptRight, building a
 * new DAL object per call. Write methods turn the DAL's integer result into a boolean. Several DAL
 * overloads share a name and differ only by argument type, so the C# type of each id decides which
 * query or delete runs.
 */
using System;
using System.Collections;
namespace Midefen.BLL
{
	public class RptRight
	{
		public RptRight()
		{
		}

		/// <summary>
		/// Fails without writing when any role is already listed under this name, and succeeds only
		/// if Create reports exactly 1.
		/// </summary>
		public bool AddRole(string name , string descript)
		{
			Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
			ArrayList  rightList = new ArrayList();
			rightList = rptRightDal.Select(name);
			if(rightList.Count >0)
				return false;
			if (rptRightDal.Create(name,descript)!=1)
				return false;
			return true;
		}
		/// <summary>
		/// A short id binds Delete(short), and any positive result counts as success, whereas
		/// RemoveUserRole passes an int and demands exactly 1.
		/// </summary>
		public bool RemoveRole(short id)
		{
			Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
			if (rptRightDal.Delete(id)<=0)
				return false;
			return true;
		}
		public bool UpdateRoleRight(short id,string right)
		{
			Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
			if (rptRightDal.Update(id,right)!=1)
				return false;
			return true;
		}
		public ArrayList GetRoles()
		{
			Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
			ArrayList  rightList = new ArrayList();
			rightList = rptRightDal.Select();
			return rightList;

		}
		public ArrayList GetRoleRight(string name)
		{
			Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
			ArrayList  rightList = new ArrayList();
			rightList = rptRightDal.Select(name);
			return rightList;
		}
		/// <summary>
		/// An int argument binds the user-keyed Select, while GetRoleUser passes a short to reach
		/// the role-keyed one.
		/// </summary>
		public ArrayList GetUserRole(int UserId)
		{
			Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
			ArrayList  rightList = new ArrayList();
			rightList = rptRightDal.Select(UserId);
			return rightList;
		}
        public ArrayList GetRoleUser(short roleId)
        {
            Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
            ArrayList rightList = new ArrayList();
            rightList = rptRightDal.Select(roleId);
            return rightList;
        }
		public bool UpdateRole(short id,string descripion)
		{
			Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
			if (rptRightDal.UpdateRole(id,descripion)!=1)
				return false;
			return true;
		}
		public bool RemoveUserRole(int id)
		{
			Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
			if ( rptRightDal.Delete(id)!=1)
				return false;
			return true;
		}
		public bool AddUserRole(int id,short rightId)
		{
			Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
			if (rptRightDal.Create(id,rightId)!=1)
				return false;	
			return true;
		}
		public ArrayList GetUserRight(int userId)
		{
			Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
			ArrayList  rightList = new ArrayList();	
			string rights = rptRightDal.SelectRight(userId);
			// Expects a non-null string. The last character is dropped before splitting, so
			// "3,5,3," becomes "3,5,3" and splits into 3, 5, 3; the inner scan then keeps only
			// first occurrences, giving [3, 5].
			if(rights !="")
			{
				rights = rights.Substring(0,rights.Length-1);
				string [] Ar_str = null;
				char[] splitter = {','};
				Ar_str = rights.Split(splitter);
				for(int i=0;i<Ar_str.GetLength(0);i++)
				{
					bool b_flag = false;
					for(int j=0;j<rightList.Count;j++)
					{
						if(rightList[j].ToString() == Ar_str[i])
						{
							b_flag = true;
							break;
						}
					}
					if(!b_flag)
						rightList.Add(Ar_str[i]);
				}
			}
			return rightList;
		}
        public ArrayList GetListNode(int UserId)
        {
            Midefen.DAL.RptRight rptRightDal = new Midefen.DAL.RptRight();
            ArrayList rightList = rptRightDal.SelectNode(UserId);
            return rightList;
        }
	}
}
