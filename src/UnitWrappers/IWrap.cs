namespace UnitWrappers {
    /// <summary>
    /// Wrapper around an underlying object.
    /// </summary>
    /// <typeparam name="T">Type of the wrapped object</typeparam>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IWrap<out T> {
        /// <summary>
        /// The wrapped object.
        /// </summary>
        T UnderlyingObject { get; }
    }
}
