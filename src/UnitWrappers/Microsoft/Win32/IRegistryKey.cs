namespace UnitWrappers.Microsoft.Win32 {
    /// <summary>
    /// A container used to contain registry keys.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IRegistryKey {
        #region Properties
        /// <summary>IRegistry object.</summary>
        global::Microsoft.Win32.RegistryKey UnderlyingObject { get; }

        /// <summary>the name of the current key.</summary>
        string Name { get; }
        /// <summary>retrieves a count of subkeys</summary>
        int SubKeyCount { get; }
        /// <summary>Retrieves a count of the name/value pairs for the current key</summary>
        int ValueCount { get; }
        #endregion

        #region Public methods
        /// <summary>
        /// Closes the key and flushes it to disk if the contents have been modified.
        /// </summary>
        void Close();

        /// <summary>
        /// Creates a new subkey or opens an existing subkey for write access.
        /// </summary>
        /// <param name="subkey">The name or path of the subkey to create or open.</param>
        /// <returns>The subkey, or null if the operation failed.</returns>
        IRegistryKey CreateSubKey(string subkey);

        /// <summary>
        /// Creates a new subkey or opens an existing subkey for write access, using the specified permission check
        /// option.
        /// </summary>
        /// <param name="subkey">The name or path of the subkey to create or open.</param>
        /// <param name="permissionCheck">
        /// One of the enumeration values that specifies whether the key is opened for read or read/write access.
        /// </param>
        /// <returns>The subkey, or null if the operation failed.</returns>
        [global::System.Runtime.InteropServices.ComVisible(false)]
        IRegistryKey CreateSubKey(string subkey, global::Microsoft.Win32.RegistryKeyPermissionCheck permissionCheck);

        /// <summary>
        /// Deletes the specified subkey. This method will throw an ArgumentException
        /// if the subkey has subkeys.
        /// </summary>
        /// <param name="subkey">The subkey to delete.</param>
        void DeleteSubKey(string subkey);

        /// <summary>
        /// Deletes the specified subkey. This method will throw an ArgumentException
        /// if the subkey has subkeys.
        /// </summary>
        /// <param name="subkey">The subkey to delete.</param>
        /// <param name="throwOnMissingSubKey">
        /// Indicates whether an exception should be thrown if the given subkey does not exist.
        /// </param>
        void DeleteSubKey(string subkey, bool throwOnMissingSubKey);

        /// <summary>
        /// Recursively deletes a subkey and any child subkeys.
        /// </summary>
        /// <param name="subkey">SubKey to delete.</param>
        void DeleteSubKeyTree(string subkey);

        /// <summary>
        /// Deletes the name/value pair for the specified value name.
        /// </summary>
        /// <param name="name">The value name to delete.</param>
        void DeleteValue(string name);

        /// <summary>
        /// Deletes the name/value pair for the specified value name.
        /// </summary>
        /// <param name="name">The value name to delete.</param>
        /// <param name="throwOnMissingValue">If the value does not exist, this function will throw exception if true</param>
        void DeleteValue(string name, bool throwOnMissingValue);

        /// <summary>
        /// Writes all the attributes of the specified open registry key into the registry
        /// key's subkey tree.
        /// </summary>
        void Flush();

        /// <summary>Retrieves an array of strings containing all the sub keys of the current key.</summary>
        /// <returns>Array of sub key strings.</returns>
        string[] GetSubKeyNames();

        /// <summary>
        /// Retrieves the specified value.
        /// </summary>
        /// <param name="name">The value to be retrieved.</param>
        /// <returns>The supplied value's value data.</returns>
        object GetValue(string name);

        /// <summary>
        /// Retrieves the value associated with the specified name. Returns the default value if the name
        /// does not exist.
        /// </summary>
        /// <param name="name">The name of the value to retrieve.</param>
        /// <param name="defaultValue">The value to return if name does not exist.</param>
        /// <returns>The value associated with name, or defaultValue if name is not found.</returns>
        object GetValue(string name, object defaultValue);

        /// <summary>
        /// Retrieves the value associated with the specified name. Returns the default value if the name
        /// does not exist.
        /// </summary>
        /// <param name="name">The name of the value to retrieve.</param>
        /// <param name="defaultValue">The value to return if name does not exist.</param>
        /// <param name="options">One of the enumeration values that specifies optional processing of the retrieved value.</param>
        /// <returns>The value associated with name, or defaultValue if name is not found.</returns>
        [global::System.Runtime.InteropServices.ComVisible(false)]
        object GetValue(string name, object defaultValue, global::Microsoft.Win32.RegistryValueOptions options);

        /// <summary>
        /// Retrieves the data type for the value associated with the specified name. The 
        /// datatype argument will be set to null if the name/value pair does not exist.
        /// </summary>
        /// <param name="name">The name of the value whose datatype should be retrieved.</param>
        /// <returns>The data type of the given value.</returns>
        [global::System.Runtime.InteropServices.ComVisible(false)]
        global::Microsoft.Win32.RegistryValueKind GetValueKind(string name);

        /// <summary>Retrieves a string array that contains all the value names associated with this key.</summary>
        /// <returns>Value name array.</returns>
        string[] GetValueNames();

        /// <summary>
        /// Retrieves a new read-only subkey with the specified name. Keys opened with this method will be read-only. 
        /// </summary>
        /// <param name="name">Name or path of subkey to open.</param>
        /// <returns>
        /// The subkey requested, or null if the operation failed.
        /// </returns>
        IRegistryKey OpenSubKey(string name);

        /// <summary>
        /// Retrieves a subkey as read only.
        /// </summary>
        /// <param name="name">SubKey path.</param>
        /// <param name="permissionCheck">One of the enumeration values that specifies whether the key is opened for read or read/write access</param>
        /// <returns>SubKey 'name' with read or read/write access</returns>
        [global::System.Runtime.InteropServices.ComVisible(false)]
        IRegistryKey OpenSubKey(string name, global::Microsoft.Win32.RegistryKeyPermissionCheck permissionCheck);

        /// <summary>
        /// Retrieves a new subkey with the specified name.
        /// </summary>
        /// <param name="name">Name of subkey to open.</param>
        /// <param name="writable">Sets the access level for the key to Read or ReadWrite.</param>
        /// <returns>The subkey requested, or null if the operation failed.</returns>
        IRegistryKey OpenSubKey(string name, bool writable);

        /// <summary>
        /// Sets the specified name/value pair.
        /// </summary>
        /// <param name="name">The name of the value to store.</param>
        /// <param name="value">The data to be stored.</param>
        void SetValue(string name, object value);

        /// <summary>
        /// Sets the specified name/value pair on the specified registry key.
        /// </summary>
        /// <param name="name">Name of the value to store.</param>
        /// <param name="value">Data to be stored.</param>
        /// <param name="valueKind">Registry datatype to use when storing the data.</param>
        [global::System.Runtime.InteropServices.ComVisible(false)]
        void SetValue(string name, object value, global::Microsoft.Win32.RegistryValueKind valueKind);
        #endregion
    }
}
