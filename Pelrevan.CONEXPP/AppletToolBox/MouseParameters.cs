namespace Pelrevan.CONEXPP.AppletToolBox {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum MouseParametersMouseButton {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Left,
        
        /// <remarks/>
        Right,
        
        /// <remarks/>
        Middle,
        
        /// <remarks/>
        XButton1,
        
        /// <remarks/>
        XButton2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum MouseParametersMouseEvent {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Click,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Double-Click")]
        DoubleClick,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Wheel down")]
        Wheeldown,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Wheel up")]
        Wheelup,
        
        /// <remarks/>
        Down,
        
        /// <remarks/>
        Up,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MouseParameters : object, System.ComponentModel.INotifyPropertyChanged {
        
        private MouseParametersMouseButton mouseButtonField;
        
        private bool mouseButtonFieldSpecified;
        
        private MouseParametersMouseEvent mouseEventField;
        
        private bool mouseEventFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MouseParametersMouseButton MouseButton {
            get {
                return this.mouseButtonField;
            }
            set {
                this.mouseButtonField = value;
                this.RaisePropertyChanged("MouseButton");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MouseButtonSpecified {
            get {
                return this.mouseButtonFieldSpecified;
            }
            set {
                this.mouseButtonFieldSpecified = value;
                this.RaisePropertyChanged("MouseButtonSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MouseParametersMouseEvent MouseEvent {
            get {
                return this.mouseEventField;
            }
            set {
                this.mouseEventField = value;
                this.RaisePropertyChanged("MouseEvent");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MouseEventSpecified {
            get {
                return this.mouseEventFieldSpecified;
            }
            set {
                this.mouseEventFieldSpecified = value;
                this.RaisePropertyChanged("MouseEventSpecified");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MouseConfiguration : object, System.ComponentModel.INotifyPropertyChanged {
        
        private MouseParameters enterPositionJoystickField;

        private MouseParameters exitPositionJoystickField;
        
        private MouseParameters enterPositionTrackingField;
        
        private MouseParameters exitPositionTrackingField;
        
        private MouseParameters selectXaxisField;
        
        private MouseParameters selectYaxisField;
        
        private MouseParameters increaseSensibilityField;
        
        private MouseParameters decreaseSensibilityField;
        
        private MouseParameters memorizeCurrentPositionField;
        
        /// <remarks/>
        public MouseParameters EnterPositionJoystick {
            get {
                return this.enterPositionJoystickField;
            }
            set
            {
                this.enterPositionJoystickField = value;
                this.RaisePropertyChanged("EnterPositionJoystick");
            }
        }

        public MouseParameters ExitPositionJoystick
        {
            get
            {
                return this.exitPositionJoystickField;
            }
            set
            {
                this.exitPositionJoystickField = value;
                this.RaisePropertyChanged("ExitPositionJoystick");
            }
        }
        
        /// <remarks/>
        public MouseParameters EnterPositionTracking {
            get {
                return this.enterPositionTrackingField;
            }
            set {
                this.enterPositionTrackingField = value;
                this.RaisePropertyChanged("EnterPositionTracking");
            }
        }
        
        /// <remarks/>
        public MouseParameters ExitPositionTracking {
            get {
                return this.exitPositionTrackingField;
            }
            set {
                this.exitPositionTrackingField = value;
                this.RaisePropertyChanged("ExitPositionTracking");
            }
        }
        
        /// <remarks/>
        public MouseParameters SelectXaxis {
            get {
                return this.selectXaxisField;
            }
            set {
                this.selectXaxisField = value;
                this.RaisePropertyChanged("SelectXaxis");
            }
        }
        
        /// <remarks/>
        public MouseParameters SelectYaxis {
            get {
                return this.selectYaxisField;
            }
            set {
                this.selectYaxisField = value;
                this.RaisePropertyChanged("SelectYaxis");
            }
        }
        
        /// <remarks/>
        public MouseParameters IncreaseSensibility {
            get {
                return this.increaseSensibilityField;
            }
            set {
                this.increaseSensibilityField = value;
                this.RaisePropertyChanged("IncreaseSensibility");
            }
        }
        
        /// <remarks/>
        public MouseParameters DecreaseSensibility {
            get {
                return this.decreaseSensibilityField;
            }
            set {
                this.decreaseSensibilityField = value;
                this.RaisePropertyChanged("DecreaseSensibility");
            }
        }
        
        /// <remarks/>
        public MouseParameters MemorizeCurrentPosition {
            get {
                return this.memorizeCurrentPositionField;
            }
            set {
                this.memorizeCurrentPositionField = value;
                this.RaisePropertyChanged("MemorizeCurrentPosition");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
