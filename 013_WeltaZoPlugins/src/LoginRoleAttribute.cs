/*
 * An attribute that carries one role string in Value, which is set by its constructor.
 */
using System;

namespace WeltaZo.Plugins {
    public class LoginRoleAttribute : Attribute {
        public LoginRoleAttribute(string value) {
            Value = value;
        }

        public string Value { get; set; }
    }
}
