/*
 * Compiles a text formula into a postfix command list and then evaluates it for given u and v
 * values. Init stores the text and runs a recursive-descent parser that reads characters through
 * Next and appends commands through IssueCommand, keeping numeric literals in m_arrNumbers.
 * Evaluate replays those commands on m_arrStack, and ComputeDerivative and ComputeIntegral call it
 * repeatedly with v fixed at 0. Every failure returns false and leaves its message in m_wszError.
 */
namespace Evneno.Jpeg {
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

    internal class AuxFormula {
        /// <summary>
        /// A name is rejected once it reaches this length during parsing, so at most nine
        /// characters are accepted.
        /// </summary>
        internal const int     FORMULA_MAX_NAMELENGTH = 10;
        /// <summary>
        /// Size of m_arrStack; Evaluate fails with "Stack overflow." once the stack pointer reaches
        /// it.
        /// </summary>
        internal const int     FORMULA_MAX_STACKSIZE = 256;

        internal const int  OP_ZERO = 0;
        internal const int  OP_PLUS = 1;
        internal const int  OP_MINUS = 2;
        internal const int  OP_MULTIPLY = 3;
        internal const int  OP_DIVIDE = 4;
        internal const int  OP_PI = 7;
        internal const int  OP_U = 8;
        internal const int  OP_V = 9;
        internal const int  OP_RND = 10;
        internal const int  OP_MODULO = 11;
        /// <summary>
        /// Flag bits: a command with OP_NUMBER set carries an index into m_arrNumbers in its low
        /// bits, and one with OP_FUNCTION set carries an index into m_arrFunctions; the second
        /// literal, for example, is encoded as 0x8001.
        /// </summary>
        internal const int  OP_NUMBER   = 0x8000;
        internal const int  OP_FUNCTION = 0x4000;

        internal bool       m_bIsValidSyntax;
        internal List<int>  m_arrCommands = new List<int>();
        internal List<double> m_arrNumbers = new List<double>();
        internal double[]   m_arrStack = new double[FORMULA_MAX_STACKSIZE];
        /// <summary>
        /// Holds the current lower-cased character from Next, or '\0' once the expression is
        /// exhausted; m_nPtr is the index just past it.
        /// </summary>
        internal char       m_ch;
        internal int        m_nPtr;
        internal string     m_bstrExpression;
        internal int        m_nLen;
        internal string     m_bstrName;
        internal double     m_fNumber;
        internal StringBuilder m_szName;
        private double      m_du = 0.0001;
        /// <summary>
        /// Scales the interval count in ComputeIntegral, so a range of 2π gets m_intervals / 10
        /// intervals, which is 1000 with the default.
        /// </summary>
        internal int        m_intervals = 10000;
        internal int        m_nStackPtr;
        internal string     m_wszError;

        /// <summary>
        /// The array positions are the indices ComputeFunction switches on; "sqrt", for example, is
        /// 9.
        /// </summary>
        private static string[] m_arrFunctions = {
            "abs", "atn", "cos", "exp", "log", "log10", "sgn",
            "sin", "sqr", "sqrt", "tan", "h"
        };

        /// <summary>
        /// Runs the command list as a stack machine: values push, operators pop two and push one,
        /// and functions replace the top. For "2*u+1" with u = 3, the stack goes 2, then 2 3, then
        /// 6, then 6 1, then 7, and the bottom entry is returned.
        /// </summary>
        internal bool Evaluate(double u, double v, out double pRes) {
            int cmd;
            int p;

            m_nStackPtr = 0;

            foreach (int i in m_arrCommands) {
                cmd = i;
                p = 0;
                // Assigning here gives the out parameter 0 on every early error return.
                pRes = 0.0;

                // parse action
                if ((cmd & OP_NUMBER) != 0) 
                    { p = cmd & ~OP_NUMBER; cmd = OP_NUMBER; }
                else if ((cmd & OP_FUNCTION) != 0) 
                    { p = cmd & ~OP_FUNCTION; cmd = OP_FUNCTION; }

                switch (cmd) {
                case OP_ZERO:
                	m_arrStack[m_nStackPtr++] = 0;
                	break;
                case OP_PI:
                	m_arrStack[m_nStackPtr++] = (float)Math.PI;
                	break;
                
                case OP_RND:
                	Random rnd = new Random();
                	m_arrStack[m_nStackPtr++] = rnd.NextDouble();
                	break;

                case OP_U:
                	m_arrStack[m_nStackPtr++] = u;
                	break;
                
                case OP_V:
                	m_arrStack[m_nStackPtr++] = v;
                	break;
                
                case OP_NUMBER:
                	m_arrStack[m_nStackPtr++] = m_arrNumbers[p];
                	break;
                
                case OP_PLUS:
                	// The right operand is on top, so for "5-2" the second-from-top 5 becomes 3
                	// and the stack shrinks by one.
                	m_arrStack[m_nStackPtr-2] += m_arrStack[m_nStackPtr-1];
                	m_nStackPtr--;
                	break;
                
                case OP_MINUS:
                	m_arrStack[m_nStackPtr-2] -= m_arrStack[m_nStackPtr-1];
                	m_nStackPtr--;
                	break;
                
                case OP_MULTIPLY:
                	m_arrStack[m_nStackPtr-2] *= m_arrStack[m_nStackPtr-1];
                	m_nStackPtr--;
                	break;
                
                case OP_DIVIDE:
                    if (m_arrStack[m_nStackPtr-1] == 0.0)
                        return LogEvaluationError("Division by zero.", cmd);

                	m_arrStack[m_nStackPtr-2] /= m_arrStack[m_nStackPtr-1];
                	m_nStackPtr--;
                	break;
                
                case OP_MODULO:
                    // The divisor is truncated before the zero test, so a divisor such as 0.5 also
                    // counts as zero.
                    if ((int)m_arrStack[m_nStackPtr-1] == 0)
                        return LogEvaluationError("Division by zero during modulo operation.", cmd);

                	// Both operands are truncated to integers; for example, 7.9 % 3.2 gives 7 % 3
                	// = 1.
                	m_arrStack[m_nStackPtr-2] = (int)m_arrStack[m_nStackPtr-2] % 
                        (int)m_arrStack[m_nStackPtr-1];
                	
                	m_nStackPtr--;
                	break;
                
                case OP_FUNCTION:
                	// The function reads and overwrites the top entry in place, so the stack depth
                	// is unchanged.
                	if (!ComputeFunction(p, ref m_arrStack[m_nStackPtr-1]))
                	    return false;
                	break;
                
                case 5:                         // op_left_paren
                	break;
                
                case 6:                         // op_right_paren
                default:                        /* should never get this */
                	break;
                }

                // check stack overflow
                if (m_nStackPtr >= FORMULA_MAX_STACKSIZE)
                    return LogEvaluationError("Stack overflow.", cmd);

                // check for infinity
                if (double.IsInfinity(m_arrStack[m_nStackPtr-1]))
                    return LogEvaluationError("Infinite result.", cmd + p);

            }
            pRes = m_arrStack[0];
            return true;
        }

        /// <summary>
        /// Takes a forward difference in u with v at 0: (f(x + m_du) − f(x)) / m_du. For "u*u" at x
        /// = 1, this gives (1.00020001 − 1) / 0.0001 = 2.0001.
        /// </summary>
        internal bool ComputeDerivative(double x, out double pRes) {
            pRes = 0.0;
            double y1;
            double y2;

            if (!Evaluate(x + m_du, 0.0, out y1) ||
                !Evaluate(x, 0.0, out y2))
                return false;
            else {
                pRes = (y1 - y2) / m_du;
                return true;
            }
        }

        /// <summary>
        /// Applies the trapezoid rule over a fixed 200 intervals, evaluating both ends of every
        /// interval and printing each running sum to the console.
        /// </summary>
        internal bool ComputeIntegral_Old(double from, double to, out double pRes) {
            double y1;
            double y2;
            int count = 0;

            pRes = 0.0;

            if (to < from)
                return LogError("Invalid integration range.");

            if (from == to) {
                pRes = 0.0;
                return true;
            }

            double intervals = 200;
            double h = (to - from) / intervals;

            while (count < intervals) {
                if (!Evaluate(from + h, 0.0, out y1) ||
                    !Evaluate(from, 0.0, out y2))
                    return false;
                else
                    pRes += h * (y1 + y2)/2.0;
                count++;
                System.Console.WriteLine(pRes.ToString());
                from += h;
            }

            return true;
        }

        /// <summary>
        /// Applies the trapezoid rule in u with v at 0, reusing each right endpoint as the next
        /// left endpoint, so the formula is evaluated intervals + 1 times.
        /// </summary>
        internal bool ComputeIntegral(double from, double to, out double pRes) {
            double y1;
            double y2;

            pRes = 0.0;

            // A reversed range fails with a parse-style message; an equal range returns 0 without
            // evaluating.
            if (to < from)
                return LogError("Invalid integration range.");

            if (from == to) {
                pRes = 0.0;
                return true;
            }

            // The count is truncated to an integer: 0 to 2π with the default m_intervals gives
            // 1000, while a range of 0.001 gives 0.159, which truncates to 0.
            double intervals = (int)(m_intervals * (to - from) / (2 * Math.PI) / 10);
            // Guards the division below and guarantees at least one interval for very short
            // ranges.
            if (intervals == 0) intervals = 1;
            double h = (to - from) / intervals;

            if (!Evaluate(from, 0.0, out y1))
                return false;

            for (int i=0; i<intervals; i++) {
                if (!Evaluate(from + h, 0.0, out y2))
                    return false;
                pRes += h * (y1 + y2)/2.0;
                y1 = y2;
                from += h;
            }
            return true;
        }


        /// <summary>
        /// Applies function nFuncIndex to pRes in place. Only the logarithms and sqrt can fail, and
        /// they leave pRes unchanged when they do; an index outside 0 to 11 also leaves pRes
        /// untouched and returns true.
        /// </summary>
        internal bool ComputeFunction(int nFuncIndex, ref double pRes) {
            switch (nFuncIndex) {
                case 0 :
                    pRes = Math.Abs(pRes);
                    break;
                case 1 :
                    pRes = Math.Atan(pRes);
                    break;
                case 2 :
                    pRes = Math.Cos(pRes);
                    break;
                case 3 :
                    pRes = Math.Exp(pRes);
                    break;
                case 4 :
                case 5 :
                    if (pRes <= 0.0)
                        return LogEvaluationError("Logarithm of a non-positive number.",
                            nFuncIndex);
                    pRes = nFuncIndex == 4 ? Math.Log(pRes) : Math.Log10(pRes);
                    break;
                case 6 :
                    if (pRes < 0.0)
                        pRes = -1.0;
                    else
                        if (pRes > 0.0)
                            pRes = 1.0;
                        else
                            pRes = 0.0;
                    break;
                case 7 :
                    pRes = Math.Sin(pRes);
                    break;
                case 8 :
                    // "sqr" squares its argument rather than taking a root; "sqrt" is case 9.
                    pRes = pRes * pRes;
                    break;
                case 9 :
                    if (pRes < 0.0)
                        return LogEvaluationError("Square root of a negative number.",
                            nFuncIndex);

                    pRes = Math.Sqrt(pRes);
                    break;
                case 10 :
                    pRes = Math.Tan(pRes);
                    break;
                case 11 :
                    // "h" gives 0 for negative input and 1 otherwise, including at zero.
                    if (pRes < 0.0)
                        pRes = 0.0;
                    else
                        pRes = 1.0;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Resets the parser state and the compiled lists, then parses; Name appears only in error
        /// messages. Expression must be non-null because its Length is read at once.
        /// </summary>
        internal bool Init(string Name, string Expression) {
            m_nPtr = 0;
            m_bstrExpression = Expression;
            m_nLen = m_bstrExpression.Length;
            m_bstrName = Name;

            m_arrNumbers.Clear();
            m_arrCommands.Clear();

            m_bIsValidSyntax = Parse();
            return m_bIsValidSyntax;
        }


        /// <summary>
        /// Advances to the next non-space character, lower-casing A to Z so that names match
        /// case-insensitively, and yields '\0' at the end.
        /// </summary>
        internal void Next() {

            if (m_nPtr >= m_nLen) {
                m_ch = '\0';
            } else {
                do {
                    if (m_nPtr >= m_nLen)
                        break;

                    m_ch = m_bstrExpression[m_nPtr++];
                }
                while (m_ch == ' ');

                // A trailing run of spaces leaves m_ch as a space after the loop; this turns it
                // into the end marker.
                if ((m_nPtr == m_nLen) && (m_ch == ' '))
                    m_ch = '\0';

    			if (m_ch >= 'A' && m_ch <= 'Z')
	    			m_ch = (char) (m_ch - 'A' + 'a');
            }
        }

        /// <summary>
        /// Primes m_ch, parses one expression, then requires the whole input to be consumed; for
        /// "2)" the stray ')' is reported.
        /// </summary>
        internal bool Parse() {
            Next();
            if (!ParseExpression())  
                return false;

            if (m_ch != '\0')
                return LogError(string.Format("Invalid character '{0}' encountered.", m_ch));

            return true;
        }

        /// <summary>
        /// Parses expression = [sign] term { (+|−) term }. A leading sign becomes 0 ± term, so
        /// "-2*3" compiles to 0, 2, 3, multiply, minus and gives −6; the sign binds to the first
        /// term only.
        /// </summary>
        internal bool ParseExpression() {
            int minus = OP_ZERO;

            if (m_ch == '+' || m_ch == '-') {
                IssueCommand(OP_ZERO);
                minus = (m_ch == '+') ? OP_PLUS : OP_MINUS;
                Next();
            }
            if (!ParseTerm())
                return false;

            if (minus != OP_ZERO)
                IssueCommand(minus == OP_PLUS ? OP_PLUS : OP_MINUS);

            while (m_ch == '+' || m_ch == '-') {
                bool plus = m_ch == '+';
                Next();
                if (!ParseTerm())
                    return false;
                // Each operator follows both of its operands, which keeps left-to-right
                // associativity: "5-2-1" becomes 5 2 − 1 −, which gives 2.
                IssueCommand(plus ? OP_PLUS : OP_MINUS);
            }
            return true;
        }

        internal bool ParseTerm() {
                
            if (!ParseFactor())
                return false;

            while (m_ch == '*' || m_ch == '/' || m_ch == '%') {
                int mul = m_ch == '*' ? OP_MULTIPLY : m_ch == '/' ? OP_DIVIDE: OP_MODULO;
                Next();
                if (!ParseFactor())
                    return false;
                IssueCommand(mul);
            }

            return true;
        }

        internal bool ParseFactor() {

            if (m_ch == '(') {
                Next();
                if (!ParseExpression())
                    return false;

                if (m_ch == ')')
                    Next();
                else
                    return LogError("')' expected.");
            }
            else {
                if (m_ch == '.' || (m_ch >= '0' && m_ch <= '9')) {
                    if (!ParseNumber())
                        return false;
                    m_arrNumbers.Add(m_fNumber);
                    IssueCommand(OP_NUMBER | (m_arrNumbers.Count-1));
                }
                else {
                    if (m_ch >= 'a' && m_ch <= 'z') {
                        if (!ParseName())
                            return false;

                        bool bIsFunction = false;
                        int nFuncIndex = 0;

                        // Examine the name and return True if it is a function name
                        // An error is reported in the case of an invalid name
                        if (!ExamineName(ref bIsFunction, ref nFuncIndex))
                            return false;

                        if (bIsFunction) {
                            if (m_ch == '(') {
                                Next();
                                if (!ParseExpression())
                                    return false;

                                if (m_ch == ')')
                                    Next();
                                else
                                    return LogError("')' expected.");

                                // Issued after the argument's commands so the function applies to
                                // the value the argument left on top.
                                IssueCommand(OP_FUNCTION | nFuncIndex);
                            }
                            else
                                return LogError("'(' expected after function name.");
                        }
                    }
                    else
                        return LogError("A name, number or expression expected.");
                }
            }
            return true;
        }

        /// <summary>
        /// Accumulates digits in float: "12.5" gives x = 12, y = 5, factor = 10 and m_fNumber =
        /// 12.5. Integer parts above 1,000,000 and fractions past the digit limit are rejected.
        /// </summary>
        private bool ParseNumber() {
            float x = 0.0f;
            float y = 0.0f;
            float factor = 1.0f;

            while (m_ch >= '0' && m_ch <= '9') {
                x = 10.0f * x + (m_ch - '0');
                Next();

                if (x > 1000000.0f)
                    return LogError("Number is too big.");
            }

            if (m_ch == '.') {
                Next();
                while (m_ch >= '0' && m_ch <= '9') {
                    y = 10.0f * y + (m_ch - '0');
                    factor *= 10.0f;
                    Next();

                    if (y > 10000000.0f)
                        return LogError("Too many decimal digits in number.");
                }
            }
            m_fNumber = x + y / factor;
            return true;        
        }

        /// <summary>
        /// Collects a letter followed by letters or digits; the length check fires on the character
        /// that brings the name to FORMULA_MAX_NAMELENGTH.
        /// </summary>
        internal bool ParseName() {
            m_szName = new StringBuilder();

            if (m_ch >= 'a' && m_ch <= 'z') {
                m_szName.Append(m_ch);
                Next();
            }

            while (m_ch >= 'a' && m_ch <= 'z' || m_ch >= '0' && m_ch <= '9') {
                m_szName.Append(m_ch);
                Next();

                if (m_szName.Length >= FORMULA_MAX_NAMELENGTH)
                    return LogError("Name is too long.");
            }
            return true;
        }

        internal void IssueCommand(int cmd) {
			m_arrCommands.Add(cmd);
        }

        /// <summary>
        /// The reserved names u, v, pi and rnd issue their command directly and report
        /// pFunctionName false. A name found in m_arrFunctions returns its index for the caller to
        /// issue later, and any other name fails.
        /// </summary>
        internal bool ExamineName(ref bool pFunctionName, ref int pFunctionNumber) {
            pFunctionName = false;
            string szName = m_szName.ToString();

            if (string.Compare(szName, "u") == 0) {
                IssueCommand(OP_U);
            } else if (string.Compare(szName, "v") == 0) {
                IssueCommand(OP_V);
            } else if (string.Compare(szName, "pi") == 0) {
                IssueCommand(OP_PI);
            } else if (string.Compare(szName, "rnd") == 0) {
                IssueCommand(OP_RND);
            } else {
                for (int i=0; i<m_arrFunctions.Length; i++) {
                    if (string.Compare(m_arrFunctions[i], szName) == 0) {
                        pFunctionName = true;
                        pFunctionNumber = i;
                        return true;
                    }
                }
                return LogError("Unknown function name '{0}'.", m_szName.ToString());
            }
            return true;
        }

        /// <summary>
        /// m_nPtr is the index just past the last character read, so it gives the 1-based position
        /// of that character.
        /// </summary>
        internal bool LogError(string szError) {
            m_wszError = string.Format(
                "An error occurred while parsing formula {0}: [{1}] Location: character #{2}.",
                m_bstrName, szError, m_nPtr);
            return false;
        }

        internal bool LogError(string szError, string Param) {
            return LogError(string.Format(szError, Param));
        }

        internal bool LogEvaluationError(string szError, int cmd) {
            m_wszError = string.Format(
                "An error occurred while evaluating formula {0}: [{1}] Command: 0x{2:X}.",
                m_bstrName, szError, cmd);
            return false;
        }

        internal bool IsValidSyntax() {
          return m_bIsValidSyntax;
        }
    }
}
