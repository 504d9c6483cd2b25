using System;

namespace Garvavan.Evvero.EBConnect.Common
{
	/// <summary>
	/// 保持プロパティ情報を設定するための属性
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
    internal class SharedPropertyAttribute : Attribute
	{
		//メンバ変数
		private string name;
		private PropertySharedTimings timing;
		private AccessorType accessorType;

        /// <summary>
        /// プロパティ名
        /// </summary>
		public string Name
		{
			get { return  name; }
		}

        /// <summary>
        /// 保存時期
        /// </summary>
		public PropertySharedTimings PropertySharedTiming
		{
			get { return timing; }
		}

        /// <summary>
        /// アクセッサの種類
        /// </summary>
		public AccessorType AccessorType
		{
			get { return accessorType; }
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">プロパティ名</param>
        /// <param name="timing">保存時期</param>
        /// <param name="accessorType">アクセッサの種類</param>
		public SharedPropertyAttribute(string name, PropertySharedTimings timing, AccessorType accessorType)
		{
			// The values are fixed at construction and exposed only through getters, so the
			// attribute cannot be changed after it is read.
			this.name = name;
			this.timing = timing;
			this.accessorType = accessorType;
		}
	}
}
