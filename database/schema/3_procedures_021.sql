-- Procedures of the login (021's BasicLoginPlugin, 009's copy of it and 004's users): a user with its
-- group and workstations, password changes kept in rstUserHistory, and failed and successful logins.
DELIMITER $$

-- One row a workstation of the user (one row when it has none), with its group's name.
CREATE PROCEDURE pelreto_GetUser(IN UserName VARCHAR(255))
BEGIN
    SELECT u.UserName, u.Password, u.FirstName, u.LastName, u.EmailAddress, u.Active, u.MustChangePassword,
           u.PasswordChanged, g.UserGroupName, w.WorkstationName
    FROM rstUsers u
        LEFT JOIN rstUserGroups g ON g.UserGroupID = u.UserGroup_ID
        LEFT JOIN rstUserWorkstations uw ON uw.User_Id = u.UserID
        LEFT JOIN rstWorkstations w ON w.WorkstationID = uw.Workstation_Id
    WHERE u.UserName = UserName
    ORDER BY w.WorkstationName;
END$$

-- Sets the new password hash; with History it is kept among the user's former passwords as well.
CREATE PROCEDURE pelreto_UserChangePassword(IN UserName VARCHAR(255), IN Password VARCHAR(255), IN History TINYINT(1))
BEGIN
    UPDATE rstUsers u SET u.Password = Password, u.PasswordChanged = NOW(), u.MustChangePassword = 0 WHERE u.UserName = UserName;
    IF IFNULL(History, 0) = 1 THEN
        INSERT INTO rstUserHistory (UserName, Password, ChangeDate) VALUES (UserName, Password, NOW());
    END IF;
END$$

-- Counts a failed login; failures before CutoffDate no longer count. When the count reaches MaxFailedAttempts the
-- user is set inactive and 2 is returned, else 1 (0 for an unknown user).
CREATE PROCEDURE pelreto_ProcessFailedLogin(IN UserName VARCHAR(255), IN MaxFailedAttempts INT, IN CutoffDate DATETIME)
BEGIN
    DECLARE failures INT DEFAULT NULL;
    UPDATE rstUsers u
       SET u.FailedLoginCount = CASE WHEN u.LastFailedLogin IS NULL OR u.LastFailedLogin < CutoffDate THEN 1 ELSE IFNULL(u.FailedLoginCount, 0) + 1 END,
           u.LastFailedLogin = NOW()
     WHERE u.UserName = UserName;
    SELECT u.FailedLoginCount INTO failures FROM rstUsers u WHERE u.UserName = UserName;
    IF failures IS NULL THEN
        SELECT 0;
    ELSEIF failures >= MaxFailedAttempts THEN
        UPDATE rstUsers u SET u.Active = 0 WHERE u.UserName = UserName;
        SELECT 2;
    ELSE
        SELECT 1;
    END IF;
END$$

CREATE PROCEDURE pelreto_ProcessSuccessfulLogin(IN UserName VARCHAR(255))
BEGIN
    UPDATE rstUsers u SET u.FailedLoginCount = 0, u.LastFailedLogin = NULL, u.LastLogin = NOW() WHERE u.UserName = UserName;
END$$

DELIMITER ;
