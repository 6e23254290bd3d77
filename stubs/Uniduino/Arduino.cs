// Stands in for the Uniduino plug-in's Arduino component and the board behind it: no serial port
// here, only the pins that the scripts configure, read and write, and a board that the start
// attaches, sets analog values on and reads the LEDs of.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Uniduino
{
    public enum PinMode { OUTPUT, ANALOG }

    public class Arduino : ArduinoBase
    {
        public static Arduino global;

        readonly Dictionary<int, PinMode> modes = new Dictionary<int, PinMode>();
        readonly HashSet<int> reported = new HashSet<int>();
        readonly int[] analogValues = new int[6];
        readonly int[] digitalOutputs = new int[14];
        Action configure;

        public bool Connected { get; private set; }

        void Awake()
        {
            global = this;
        }

        public void attachBoard()
        {
            Connected = true;
            configure?.Invoke();
            configure = null;
        }

        // Runs configure once a board is attached; at once if it already is.
        public void Setup(Action configure)
        {
            if (Connected) configure();
            else this.configure += configure;
        }

        public void pinMode(int pin, PinMode mode) => modes[pin] = mode;

        public void reportAnalog(int pin, int enable)
        {
            if (enable == 1) reported.Add(pin);
            else reported.Remove(pin);
        }

        public int analogRead(int pin) => Is(pin, PinMode.ANALOG) && reported.Contains(pin) ? analogValues[pin] : 0;

        public void digitalWrite(int pin, int value)
        {
            if (Connected && Is(pin, PinMode.OUTPUT)) digitalOutputs[pin] = value;
        }

        // The board's side: a joystick or knob turned on an analog pin, and an LED read.
        public void setAnalogValue(int pin, int value) => analogValues[pin] = value;

        public int digitalOutput(int pin) => digitalOutputs[pin];

        bool Is(int pin, PinMode mode) => modes.TryGetValue(pin, out var set) && set == mode;
    }
}
