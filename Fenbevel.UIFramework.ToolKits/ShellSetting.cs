using System;
using System.Collections.Generic;

using Fenbevel.UIFramework.Entity;

namespace Fenbevel.UIFramework.ToolKits
{
    /// <summary>
    /// Plain settings holder with no validation: strings start null, booleans start false, and
    /// every property can be set independently of the others.
    /// </summary>
    public class ShellSetting
    {
		private Boolean _RunAsAdmin;

		/// <summary>
		/// 以管理员身份运行
		/// </summary>
		public Boolean RunAsAdmin
		{
			get { return _RunAsAdmin; }
			set { _RunAsAdmin = value; }
		}
		
		private String _ShellExe;

		/// <summary>
		/// 启动外壳名称
		/// </summary>
		public String ShellExe
		{
			get { return _ShellExe; }
			set { _ShellExe = value; }
		}

        private String _ShellName;

        /// <summary>
        /// 启动外壳描述
        /// </summary>
        public String ShellName
        {
            get { return _ShellName; }
            set { _ShellName = value; }
        }
		
		private String _AppIcon;
		
		/// <summary>
		/// 应用程序图标
		/// </summary>
		public String AppIcon
		{
			get { return _AppIcon; }
			set { _AppIcon = value; }
		}

        private String _SplashImage;

        /// <summary>
        /// 启动界面图片
        /// </summary>
        public String SplashImage
        {
            get { return _SplashImage; }
            set { _SplashImage = value; }
        }
		
		private String _PublicTokens;

		/// <summary>
		/// 公钥
		/// </summary>
		public String PublicTokens
		{
			get { return _PublicTokens; }
			set { _PublicTokens = value; }
		}

        private String _OutputDirectory;

        /// <summary>
        /// 输出路径
        /// </summary>
        public String OutputDirectory
        {
            get { return _OutputDirectory; }
            set { _OutputDirectory = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a new instance can be added to without a null check; the
        /// setter accepts null, after which callers must check before use.
        /// </summary>
        private IList<TextValue> _NetDlls = new List<TextValue>();

		public IList<TextValue> NetDlls
		{
			get { return _NetDlls; }
            set { _NetDlls = value; }
        }

        /// <summary>
        /// Same as NetDlls: starts empty, but assigning null through the setter is not blocked.
        /// </summary>
        private IList<TextValue> _NotNetDlls = new List<TextValue>();

        public IList<TextValue> NotNetDlls
        {
            get { return _NotNetDlls; }
            set { _NotNetDlls = value; }
        }

		private Boolean _IsCompressed;
		
		/// <summary>
		/// 是否压缩
		/// </summary>
		public Boolean IsCompressed
		{
			get { return _IsCompressed; }
			set { _IsCompressed = value; }
		}
		
		private Boolean _IsCrypted;
		
		/// <summary>
		/// 是否加密
		/// </summary>
		public Boolean IsCrypted
		{
			get { return _IsCrypted; }
			set { _IsCrypted = value; }
		}

        /// <summary>
        /// Nothing here ties this key to IsCrypted; it is stored even when IsCrypted is false, and
        /// no length or content check is made.
        /// </summary>
        private String _PackKey;

        /// <summary>
        /// 加密码
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public String PackKey
        {
            get { return _PackKey; }
            set { _PackKey = value; }
        }
    }
}
